/*
 * Classifies sets of cards, decides whether one set beats another, and builds ordered play hints
 * for a card game in which one key can hold up to eight cards. Every path first turns card ids
 * into rank keys. Ids 0 to 51 use id % 13 + 1, with keys 1 and 2 lifted to 14 and 15, and higher
 * ids are kept as their own keys. The ids are then grouped into a key-to-ids dictionary, a
 * key-to-count dictionary and a key list. GetCardType and GetBombType read these groupings, and
 * CanSend combines the two to judge a play. The Get...TipBySort methods take the same three
 * groupings, with keys ascending, and chain the run finders, the kicker choosers and GetAllZha so
 * that lighter breaks of the hand are listed before heavier ones and bombs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DDZ
{
    /// <summary>
    /// Every member is static and the class holds no fields beyond four constants. Results depend
    /// only on the arguments. The choose... helpers remove cards only from the objects returned by
    /// GameUtils.Clone, never from the dictionaries and lists they receive.
    /// </summary>
    public class DDZBoomGoCardHelper
    {
        /// <summary>
        /// Key that ids with id % 13 == 0 map to, and the highest key any straight, pair run or
        /// triple run may reach. GetCardType also returns this same value, 14, as the type code for
        /// the two joker ids played together, and CanSend tests mycardtype against it.
        /// </summary>
        public const int CARDKEYA = 14;
        /// <summary>
        /// Key that ids with id % 13 == 1 map to. Runs must stay below it: FindFeiji, GetLianduis,
        /// GetFeijis and the bomb-run searches all reject a window that reaches this key.
        /// </summary>
        public const int CARDKEYE = 15;      //2
        /// <summary>
        /// Ids above 51 are their own keys, so this constant serves both as a key and as a card id.
        /// For example, hints append CARDKEYXW directly as a card.
        /// </summary>
        public const int CARDKEYXW = 52;     //小王
        /// <summary>
        /// CheckWangFire reports both joker keys as held when this key and CARDKEYXW are both
        /// present in the counts.
        /// </summary>
        public const int CARDKEYDW = 53;     //大王

        /// <summary>
        /// Groups the ids by key with the same rule as GetCardKey, sorts the distinct keys
        /// ascending and returns the private overload's type code. keyvalue receives the ranking
        /// key of the recognised shape. cardTypeId is passed through: only 0 or 9 lets the
        /// run-with-singles result 9 be returned, and only 0 or 12 lets the four-with-two-pairs
        /// result 12 be returned. With any other value those matches fall through to the tests that
        /// follow them.
        /// </summary>
        public static int GetCardType(List<int> allcards, out int keyvalue, out int feijicount, int cardTypeId = 0)
        {
            feijicount = 0;
            keyvalue = 0;

            Dictionary<int, List<int>> cardsDict = new Dictionary<int, List<int>>();
            Dictionary<int, int> cardsStat = new Dictionary<int, int>();
            List<int> cardkeys = new List<int>();
            int tmpkey = 0;
            int tmpcard = 0;
            for (int i = 0; i < allcards.Count; i++)
            {
                tmpcard = allcards[i];
                // Example of the key rule: id 5 gives 6, id 12 gives 13, id 13 gives 1 and then 14
                // (CARDKEYA), id 14 gives 2 and then 15 (CARDKEYE). Ids 52 and 53 stay 52 and 53.
                // After sorting, the keys therefore run 3 to 13, then 14, 15 and the joker keys.
                if (tmpcard > 51)
                    tmpkey = tmpcard;
                else
                    tmpkey = tmpcard % 13 + 1;

                if (tmpkey < 3)
                    tmpkey = tmpkey + 13;

                // A key seen for the first time gets an empty list, a zero count and one slot in
                // cardkeys. cardkeys therefore holds each key once, in first-seen order, until the
                // sort below.
                if (!cardsDict.ContainsKey(tmpkey))
                {
                    cardsDict.Add(tmpkey, new List<int>());
                    cardsStat.Add(tmpkey, 0);
                    cardkeys.Add(tmpkey);
                }

                cardsDict[tmpkey].Add(tmpcard);
                cardsStat[tmpkey] += 1;
              
            }

            // The sort is required because FindFeiji walks cardkeys by index and treats a window
            // as gap-free only when its first and last keys differ by its length minus one.
            cardkeys.Sort();

            return GetCardType(cardsStat, cardkeys, allcards, out keyvalue, out feijicount, cardTypeId);
        }
        /// <summary>
        /// Returns the type code from the counts: 0 no match, 1 one card, 2 two of a key, 3 three
        /// of a key, 4 three plus one, 5 three plus a pair, 6 five or more consecutive keys held
        /// once, 7 three or more consecutive pairs, 8 two or more consecutive exact triples, 9 a
        /// triple run plus one card per triple, 10 an exact-triple run plus one pair per triple, 11
        /// a four plus two cards, 12 a four plus two pairs or two fours, 13 a bomb, and 14
        /// (CARDKEYA) for both joker ids. The first matching branch wins.
        /// </summary>
        private static int GetCardType(Dictionary<int, int> cardsStat, List<int> cardkeys, List<int> cards, out int keyvalue, out int feijicount, int cardTypeId = 0)
        {
            keyvalue = 0;
            feijicount = 0;
            // An empty grouping yields 0 with keyvalue 0. The public overload always builds a
            // dictionary, so the null test only matters for other callers.
            if (cardsStat == null || cardsStat.Count == 0) return 0;

            // Computed once because both the two-key branch and the three-to-five-key branch use
            // it. IsLianZha also writes keyvalue: the lowest key of an equal-count run, or 0.
            // Later tests may overwrite it.
            bool lianzhastate = IsLianZha(cardsStat, cardkeys, out keyvalue);

            //>== 1
            if (cardsStat.Count == 1)
            {
                // With one key the loop body runs once, and the count alone picks the type, with
                // keyvalue set to that key. A doubled joker id such as 52, 52 is therefore an
                // ordinary pair here. The two different joker ids are handled in the two-key
                // branch.
                foreach (KeyValuePair<int, int> item in cardsStat)
                {
                    if (cardsStat[item.Key] == 1)
                    {
                        keyvalue = item.Key;
                        return 1;
                    }
                    else if (cardsStat[item.Key] == 2)
                    {
                        keyvalue = item.Key;
                        return 2;
                    }
                    else if (cardsStat[item.Key] == 3)
                    {
                        // Three of one key counts as a triple only when the hand is exactly three
                        // cards. Four or more of one key is handled by the bomb check below.
                        if (cards.Count == 3)
                        {
                            keyvalue = item.Key;
                            return 3;
                        }
                    }
                    else if (cardsStat[item.Key] >= 4)
                    {
                        // Four or more of one key is a bomb. The multi-deck bomb size (5 to 8 of a
                        // key) is ranked separately by GetBombType.
                        keyvalue = item.Key;
                        return 13;
                    }
                }
            }
            //== 2
            else if (cardkeys.Count == 2)
            {
                // IndexOf searches card ids, which for jokers equal their keys. keyvalue stays at
                // the 0 written by IsLianZha, because keys above CARDKEYA fail that test.
                if ((cards.Count == 3 || cards.Count == 4) && cards.IndexOf(CARDKEYXW) != -1 && cards.IndexOf(CARDKEYDW) != -1)
                {
                    // Three or four jokers holding both ids form a bomb; GetBombType ranks it.
                    return 13;
                }
                else if (cards.Count == 4 && IsSandaiDan(cardsStat, cardkeys, out keyvalue))
                {
                    // Four cards over two keys with one key at three or more can only split 3 + 1,
                    // so IsSandaiDan's loose test is enough here. keyvalue is the triple's key,
                    // e.g. 9 for 999 4.
                    return 4;
                }
                else if (cards.Count == 5 && IsSandaiDui(cardsStat, cardkeys, out keyvalue))
                {
                    // Five cards over two keys: IsSandaiDui also requires the other key to hold
                    // exactly two, which rules out a 4 + 1 split such as 8888 3.
                    return 5;
                }
                else if (cards.Count == 2 && cards.IndexOf(CARDKEYXW) != -1 && cards.IndexOf(CARDKEYDW) != -1)
                {
                    // Both joker ids as a two-card set return CARDKEYA (14). CanSend lets this
                    // beat any non-bomb, and ranks it against bombs through GetBombType, where it
                    // sits just above a plain four of a key.
                    return CARDKEYA;
                }
                else if (cards.Count == 8 & lianzhastate)
                {
                    // Eight cards over two keys in an equal-count run means two adjacent keys of
                    // four each, e.g. 5555 6666 with keyvalue 5 from IsLianZha.
                    return 13;
                }
            }
            //>= 3
            else if (lianzhastate)
            {
                // Runs of three, four or five keys are bombs here only when each key holds exactly
                // four (12, 16 or 20 cards). Equal runs with more cards per key, such as three
                // keys of five, fall through and are caught by the IsLianZha test at the end.
                if (cardkeys.Count == 3)
                {
                    if (cards.Count == 12)
                    {
                        return 13;
                    }
                }
                else if (cardkeys.Count == 4)
                {
                    if (cards.Count == 16)
                    {
                        return 13;
                    }
                }
                else if (cardkeys.Count == 5)
                {
                    if (cards.Count == 20)
                    {
                        return 13;
                    }
                }
            }

            //>= 2
            if (cardkeys.Count >= 2)
            {
                // Reached for every set of two or more keys that no branch above returned,
                // including two-key sets that matched none of the fixed-size shapes. Tests run
                // from straights down to bomb runs. Each test that runs resets keyvalue, so on a 0
                // result keyvalue holds whatever the last test wrote.
                if (cardkeys.Count >= 5 && IsShunzi(cardsStat, cardkeys, out keyvalue))
                {
                    return 6;
                }
                else if (cardkeys.Count >= 3 && IsLiandui(cardsStat, cardkeys, out keyvalue))
                {
                    // Tested only when the set is not a straight. Both tests need gap-free keys no
                    // higher than CARDKEYA, so 33 44 55 gives 7 with keyvalue 3, while 22 33 44
                    // fails on key 15.
                    return 7;
                }
                else if (cards.Count % 3 == 0 && cardkeys.Count >= 2 && IsFeijhi0(cardsStat, cardkeys, out keyvalue))
                {
                    // The % 3 guard skips sizes a run of exact triples cannot have. For example,
                    // 333 444 (6 cards) gives 8 with keyvalue 3, and 333 444 555 gives 8 with
                    // keyvalue 3.
                    return 8;
                }
                else if (cards.Count % 4 == 0 && IsFeijhiDan(cardsStat, cardkeys, out keyvalue))
                {
                    // 333 444 5 6 matches with keyvalue 3. With a cardTypeId other than 0 or 9 the
                    // match is ignored and classification continues below instead of returning.
                    if(cardTypeId ==0 || cardTypeId == 9)
                        return 9;
                }
                // This is a separate if rather than part of the chain above. It therefore also
                // runs after a suppressed run-with-singles match, not only after every earlier
                // test failed.
                if (cards.Count % 5 == 0 && cardkeys.Count >= 3 && IsFeijhiDui(cardsStat, cardkeys, out keyvalue))
                {
                    // For example, 333 444 55 66 gives 10 with keyvalue 3 once CheckDuiZiCount
                    // confirms that exactly two pairs remain beside the run.
                    return 10;
                }
                else if (cardkeys.Count >= 2 && IsSiDaiDan(cardsStat, cardkeys, out keyvalue))
                {
                    // Six cards: both 7777 3 5 and 7777 33 give 11 with keyvalue 7.
                    return 11;
                }
                else if (cardkeys.Count >= 2 && IsSiDaiDui(cardsStat, cardkeys, out keyvalue))
                {
                    // Eight cards: 9999 55 66 gives 12 with keyvalue 9. 3333 5555, two fours that
                    // are not adjacent, gives 12 with keyvalue 5. With another cardTypeId the code
                    // moves on to the bomb-run test.
                    if (cardTypeId == 0 || cardTypeId == 12)
                        return 12;
                }
                // Last chance for equal-count runs that the fixed size tables above do not list,
                // e.g. two keys of five (10 cards) or three keys of five (15 cards), both of which
                // reach 13 here.
                if (IsLianZha(cardsStat, cardkeys, out keyvalue))
                {
                    return 13;
                }
            }

            // No shape matched.
            return 0;
        }

        /// <summary>
        /// True when there are at least two keys, none above CARDKEYA, forming one gap-free run
        /// (max - min + 1 equals the key count), with every key holding the same count of at least
        /// four. keyvalue is the lowest key. For example, 5555 6666 passes with 5, 55555 6666 fails
        /// because the counts differ, and 5555 7777 fails on the gap.
        /// </summary>
        private static bool IsLianZha(Dictionary<int, int> cardsStat, List<int> cardkeys, out int keyvalue)
        {
            keyvalue = 0;
            if (cardkeys.Count < 2)
                return false;

            List<int> tmpkys = null;
            if (tmpkys == null)
            {
                tmpkys = cardkeys;

            }

            // Keys above CARDKEYA are the 2 key and the joker keys, so a bomb run can never
            // contain them.
            if (tmpkys.Max() > CARDKEYA) return false;
            if (tmpkys.Max() - tmpkys.Min() + 1 == tmpkys.Count)
            {
                // The lowest key's count sets the count every other key must match. It must be
                // four or more, so three adjacent triples are never a bomb run.
                int count0 = cardsStat[tmpkys.Min()];
                if (count0 < 4) return false;
                for (int i = 0; i < tmpkys.Count; i++)
                {
                    if (cardsStat[tmpkys[i]] != count0)
                        return false;
                }

                if (keyvalue == 0)
                    keyvalue = tmpkys.Min();
                return true;
            }

            return false;
        }

        /// <summary>
        /// Decides whether cards, already classified by the caller as mycardtype, may be played
        /// over upcards of type outedCardtype. Both sets are reclassified here only to get their
        /// ranking keys. The known types are passed as cardTypeId so the 9 and 12 filters agree
        /// with the caller's types. Bombs are compared by GetBombType rank, then by key. Other sets
        /// must match the previous type, with the exceptions noted below, and have a strictly
        /// higher key.
        /// </summary>
        public static bool CanSend(List<int> cards, List<int> upcards, int mycardtype, int outedCardtype)
        {
			// With nothing on the table any recognised set may lead. A set of type 0 never matches
			// a branch below and ends with false.
			if (upcards == null || upcards.Count == 0)
            {
                if (mycardtype > 0)
                    return true;
            }

			// A null upcards that was not accepted above cannot be compared; an empty list goes on
			// to the checks.
			if (upcards == null)
				return false;

			int keyvalue = 0;
			int feijicount = 0;
			// Only keyvalue is used; the returned type is ignored because the caller supplied it.
			// keyvalue is the ranking key, e.g. 10 for a straight of keys 10 to 14, or the
			// triple's key for three plus one.
			GetCardType(cards, out keyvalue, out feijicount, mycardtype);

			int outkeyvalue = 0;
			int outfeicount = 0;
            // The same call for the previous play, filtered by its own type, so that both keys
            // come from the same shape tests.
            GetCardType(upcards, out outkeyvalue, out outfeicount, outedCardtype);


            // Both sides are bombs or the joker pair (codes 13 and 14). GetBombType ranks them on
            // one scale: four of a key is rank 1, the joker pair rank 2 and five of a key rank 3.
            // The joker pair therefore beats a plain four but not five of a key. Equal ranks fall
            // back to GetBombType's key, and a full tie cannot be played.
            if (outedCardtype >= 13 && mycardtype >= 13)
            {
                int keyvalue0 = 0;
                int mybomecardtype = GetBombType(cards, out keyvalue0);

                int keyvalue1 = 0;
                int upbomecardtype = GetBombType(upcards, out keyvalue1);
           

                if (mybomecardtype > upbomecardtype)
                    return true;
                else if (mybomecardtype == upbomecardtype)
                {
                    if (keyvalue0 > keyvalue1)
                        return true;
                }

                return false;
            }

            // Reached only when at least one side is below 13. The joker pair over anything else
            // is therefore always allowed.
            if (mycardtype == CARDKEYA)  //王炸
            {
                return true;
            }
            else if (outedCardtype != 13 && mycardtype == 13)  //炸弹
            {
                return true;
            }

            // From here on each branch requires the same type and a strictly higher key. Keys
            // order 3 to 13, then CARDKEYA, CARDKEYE and the joker ids, so a single joker (key 52)
            // beats a single 2 (key 15).
            if (outedCardtype == 1)
            {
                if (mycardtype == 1 && keyvalue > outkeyvalue) //单牌
                {
                    return true;
                }
            }
            else if (outedCardtype == 2)
            {
                // A doubled joker id is type 2 with key 52 or 53, so it beats every ordinary pair.
                if (mycardtype == 2 && keyvalue > outkeyvalue) //对牌 
                {
                    return true;
                }
            }
            else if (outedCardtype == 3)
            {
                // Only the triple's key counts; three copies of a joker id have key 52 or 53 and
                // rank above every other triple.
                if (mycardtype == 3 && keyvalue > outkeyvalue) //3
                {
                    return true;
                }
            }
            else if (outedCardtype == 4)
            {
                // For three plus one only the triple's key decides. The extra card never affects
                // the comparison.
                if (mycardtype == 4 && keyvalue > outkeyvalue) //3dan1
                {
                    return true;
                }
            }
            else if (outedCardtype == 5)
            {
                if (mycardtype == 5 && keyvalue > outkeyvalue) //3dui2
                {
                    return true;
                }
            }
            else if (outedCardtype == 6)
            {
                // Straights must also be the same length. A 6-card straight cannot answer a 5-card
                // one, even with a higher start key.
                if (mycardtype == 6 && cards.Count != upcards.Count) return false;
                if (mycardtype == 6 && keyvalue > outkeyvalue) //顺子
                {
                    return true;
                }

            }
            else if (outedCardtype == 7)  // 连对
            {
                // Pair runs are checked for length before type, so any size mismatch fails at
                // once.
                if (cards.Count != upcards.Count) return false;
                if (mycardtype == 7 && keyvalue > outkeyvalue)
                {
                    return true;
                }
            }
            else if (outedCardtype == 8 && outedCardtype == mycardtype) //飞机
            {
                // The branch condition already requires both types to be 8. The answer also needs
                // a higher lowest triple key and the same card count.
                if (keyvalue > outkeyvalue)
                {
                    if (cards.Count != upcards.Count) return false;
                    return true;
                }
            }
            else if (outedCardtype == 9)  //三带1对
            {
                // A run with singles can be answered by the same type or by a plain triple run of
                // the same size. For example, 777 888 999 TTT (type 8, 12 cards, key 7) beats 444
                // 555 666 plus three singles (type 9, 12 cards, key 4).
                if (keyvalue > outkeyvalue)
                {
                    if (mycardtype == 9 && keyvalue > outkeyvalue && cards.Count == upcards.Count)
                    {
                        return true;
                    }
                    else if (mycardtype == 8 && keyvalue > outkeyvalue && cards.Count == upcards.Count)
                    {
                        return true;
                    }
                }

            }
            else if (outedCardtype == 10 && outedCardtype == mycardtype) //飞机带对子
            {
                // Same rule as for plain triple runs: the same type, a higher lowest triple key
                // and the same size.
                if (keyvalue > outkeyvalue)
                {
                    if (cards.Count != upcards.Count) return false;
                    return true;
                }

            }
            else if (outedCardtype == 13)  // 炸弹
            {
                if (mycardtype == 13 && keyvalue > outkeyvalue)
                {
                    return true;
                }

            }
            else if (outedCardtype == 11)  // 四代二单
            {
                // Only the four's key is compared. Card count needs no check because IsSiDaiDan
                // already fixes six cards.
                if (mycardtype == 11 && keyvalue > outkeyvalue)
                {
                    return true;
                }

            }
            else if (outedCardtype == 12)  // 四带 二对
            {
                // For two fours keyvalue is the larger key, so 3333 5555 (key 5) beats 4444 66 77
                // (key 4).
                if (mycardtype == 12 && keyvalue > outkeyvalue)
                {
                    return true;
                }
            }

            // Any other combination, including a type mismatch, cannot be played.
            return false;
        }

        /// <summary>
        /// Ranks a set that CanSend treats as a bomb. Keys are grouped and sorted the same way as
        /// in GetCardType, and the result is a rank where a higher number beats a lower one, with 0
        /// for sets outside the table. keyvalue is the bomb's key: the lowest key for runs, the key
        /// itself for a single key, and 0 for sets mixing both joker ids.
        /// </summary>
        public static int GetBombType(List<int> allcards, out int keyvalue)
        {
            keyvalue = 0;
            Dictionary<int, List<int>> cardsDict = new Dictionary<int, List<int>>();
            Dictionary<int, int> cardsStat = new Dictionary<int, int>();
            List<int> cardkeys = new List<int>();
            int tmpkey = 0;
            int tmpcard = 0;
            // Same id-to-key grouping as GetCardType, so the keys CanSend compares come from one
            // rule.
            for (int i = 0; i < allcards.Count; i++)
            {
                tmpcard = allcards[i];
                if (tmpcard > 51)
                    tmpkey = tmpcard;
                else
                    tmpkey = tmpcard % 13 + 1;

                if (tmpkey < 3)
                    tmpkey = tmpkey + 13;

                if (!cardsDict.ContainsKey(tmpkey))
                {
                    cardsDict.Add(tmpkey, new List<int>());
                    cardsStat.Add(tmpkey, 0);
                    cardkeys.Add(tmpkey);
                }

                cardsDict[tmpkey].Add(tmpcard);
                cardsStat[tmpkey] += 1;

            }

            cardkeys.Sort();

            return GetBombType(cardsStat, cardkeys, allcards, out keyvalue);
        }
        /// <summary>
        /// Rank table from low to high: 1 four of a key, 2 two joker cards, 3 five of a key, 4 two
        /// adjacent keys of four, 5 six of a key, 6 seven, 7 three jokers, 8 two keys of five, 9
        /// three keys of four, 10 eight of a key, 11 four jokers, 12 two keys of six, 13 two keys
        /// of seven, 14 three keys of five, 15 four keys of four, 16 two keys of eight, and 17 to
        /// 24 for larger runs up to 25 cards. Runs rely on IsLianZha, so their keys hold equal
        /// counts.
        /// </summary>
        private static int GetBombType(Dictionary<int, int> cardsStat, List<int> cardkeys, List<int> cards, out int keyvalue)
        {
            keyvalue = 0;
            if (cardsStat == null || cardsStat.Count == 0) return 0;

            bool lianzhastate = IsLianZha(cardsStat, cardkeys, out keyvalue);

            //>== 1
            if (cardsStat.Count == 1)
            {
                foreach (KeyValuePair<int, int> item in cardsStat)
                {
                    // A count of two is a bomb only for a joker key, so 52 52 and 53 53 rank like
                    // 52 53. A pair of any other key matches nothing in this loop and returns 0.
                    if (item.Value == 2)
                    {
                        keyvalue = item.Key;
                        if (item.Key == CARDKEYXW)  // 小王
                        {
                            return 2;
                        }
                        else if (item.Key == CARDKEYDW)  //大王
                        {
                            return 2;
                        }
                    }
                    else if (item.Value == 4)
                    {
                        keyvalue = item.Key;
                        return 1;
                    }
                    else if (cardsStat[item.Key] == 5)
                    {
                        keyvalue = item.Key;
                        return 3;
                    }
                    else if (cardsStat[item.Key] == 6)
                    {
                        keyvalue = item.Key;
                        return 5;
                    }
                    else if (cardsStat[item.Key] == 7)
                    {
                        keyvalue = item.Key;
                        return 6;
                    }
                    else if (cardsStat[item.Key] == 8)
                    {
                        keyvalue = item.Key;
                        return 10;
                    }
                }
            }
            //== 2
            else if (cardkeys.Count == 2)
            {
                // Mixed joker sets need both ids present. The card count then picks rank 2, 7 or
                // 11.
                if (cards.Count == 2 && cards.IndexOf(CARDKEYDW) != -1 && cards.IndexOf(CARDKEYXW) != -1)
                {
                    return 2;
                }
                else if (cards.Count == 3 && cards.IndexOf(CARDKEYDW) != -1 && cards.IndexOf(CARDKEYXW) != -1)
                {
                    return 7;
                }
                else if (cards.Count == 4 && cards.IndexOf(CARDKEYDW) != -1 && cards.IndexOf(CARDKEYXW) != -1)
                {
                    return 11;
                }
                else if (cards.Count == 8 & lianzhastate)
                {
                    // With two keys in an equal-count run, the total gives the count per key: 8
                    // cards is four each and 10 is five each, up to 16 for eight each.
                    return 4;
                }
                else if (cards.Count == 10 & lianzhastate)
                {
                    return 8;
                }
                else if (cards.Count == 12 & lianzhastate)
                {
                    return 12;
                }
                else if (cards.Count == 14 & lianzhastate)
                {
                    return 13;
                }
                else if (cards.Count == 16 & lianzhastate)
                {
                    return 16;
                }
            }
            //== 3
            else if (cardkeys.Count == 3)
            {
                // Three-key runs: 12 cards is four per key, rising by three cards per step to 24
                // cards, eight per key.
                if (cards.Count == 12 & lianzhastate)
                {
                    return 9;
                }
                else if (cards.Count == 15 & lianzhastate)
                {
                    return 14;
                }
                else if (cards.Count == 18 & lianzhastate)
                {
                    return 17;
                }
                else if (cards.Count == 21 & lianzhastate)
                {
                    return 20;
                }
                else if (cards.Count == 24 & lianzhastate)
                {
                    return 23;
                }
            }

            //== 4
            else if (cardkeys.Count == 4)
            {
                // Four-, five- and six-key runs are listed only up to 24 or 25 cards. Any other
                // size falls through to rank 0.
                if (cards.Count == 16 & lianzhastate)
                {
                    return 15;
                }
                else if (cards.Count == 20 & lianzhastate)
                {
                    return 19;
                }
                else if (cards.Count == 24 & lianzhastate)
                {
                    return 22;
                }
            }
            //== 5
            else if (cardkeys.Count == 5)
            {
                if (cards.Count == 20 & lianzhastate)
                {
                    return 18;
                }
                else if (cards.Count == 25 & lianzhastate)
                {
                    return 24;
                }
            }
            //== 6
            else if (cardkeys.Count == 6)
            {
                if (cards.Count == 24 & lianzhastate)
                {
                    return 21;
                }
            }

            return 0;
        }
        /// <summary>
        /// True when any key holds three or more, and keyvalue becomes the last such key met while
        /// enumerating the dictionary. Nothing else is checked, so it depends on GetCardType's
        /// four-card, two-key guard to mean three plus one.
        /// </summary>
        private static bool IsSandaiDan(Dictionary<int, int> cardsStat, List<int> cardkeys, out int keyvalue)
        {
            keyvalue = 0;
            foreach (KeyValuePair<int, int> item in cardsStat)
            {
                if (item.Value >= 3)
                {
                    keyvalue = item.Key;
                }
            }
            if (keyvalue > 0)
            {
                return true;
            }

            return false;
        }
        /// <summary>
        /// Finds a key holding three or more. With exactly two keys, the other key must then hold
        /// exactly two. GetCardType calls it only for five cards over two keys, where this means
        /// three plus a pair; 4 + 1 fails because the single is not two.
        /// </summary>
        private static bool IsSandaiDui(Dictionary<int, int> cardsStat, List<int> cardkeys, out int keyvalue)
        {
            keyvalue = 0;
            foreach (KeyValuePair<int, int> item in cardsStat)
            {
                if (item.Value >= 3)
                {
                    keyvalue = item.Key;
                }
            }
            if (cardsStat.Count == 2)
            {
                foreach (int key in cardsStat.Keys)
                {
                    if (key != keyvalue && cardsStat[key] != 2) return false;
                }
            }

            if (keyvalue > 0)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Needs at least five keys, none above CARDKEYA, gap-free, each held exactly once;
        /// keyvalue is the lowest key. For example, keys 10 to 14 pass with 10, while any set
        /// containing key 15 fails the max test.
        /// </summary>
        private static bool IsShunzi(Dictionary<int, int> cardsStat, List<int> cardkeys, out int keyvalue)
        {
            keyvalue = 0;
            if (cardkeys.Count < 5)
                return false;

            List<int> tmpkys = null;
            if (tmpkys == null)
            {
                tmpkys = cardkeys;
            }

            if (tmpkys.Max() > CARDKEYA) return false;

            if (tmpkys.Max() - tmpkys.Min() + 1 == tmpkys.Count)
            {
                for (int i = 0; i < tmpkys.Count; i++)
                {
                    if (cardsStat[tmpkys[i]] != 1)
                        return false;
                }

                if (keyvalue == 0)
                    keyvalue = tmpkys.Min();
                return true;
            }

            return false;
        }
        /// <summary>
        /// The same run test with exactly two cards per key and at least three keys. 33 44 55
        /// passes with keyvalue 3; 33 44 fails on the key count.
        /// </summary>
        private static bool IsLiandui(Dictionary<int, int> cardsStat, List<int> cardkeys, out int keyvalue)
        {
            keyvalue = 0;
            if (cardkeys.Count < 3)
                return false;

            List<int> tmpkys = null;
            if (tmpkys == null)
            {
                tmpkys = cardkeys;
            }

            if (tmpkys.Max() > CARDKEYA) return false;
            if (tmpkys.Max() - tmpkys.Min() + 1 == tmpkys.Count)
            {
                for (int i = 0; i < tmpkys.Count; i++)
                {
                    if (cardsStat[tmpkys[i]] != 2)
                        return false;
                }

                if (keyvalue == 0)
                    keyvalue = tmpkys.Min();
                return true;
            }

            return false;
        }
        /// <summary>
        /// Needs at least two gap-free keys, each holding exactly three, none equal to CARDKEYE or
        /// above CARDKEYA. keyvalue is the lowest key.
        /// </summary>
        private static bool IsFeijhi0(Dictionary<int, int> cardsStat, List<int> cardkeys, out int keyvalue)
        {
            keyvalue = 0;
            if (cardkeys.Count < 2)
                return false;

            foreach (int i in cardkeys)
            {
                if (i == 15) return false;
            }

            List<int> tmpkys = null;
            if (tmpkys == null)
            {
                tmpkys = cardkeys;
            }

            if (tmpkys.Max() > CARDKEYA) return false;
            if (tmpkys.Max() - tmpkys.Min() + 1 == tmpkys.Count)
            {
                for (int i = 0; i < tmpkys.Count; i++)
                {
                    if (cardsStat[tmpkys[i]] != 3)
                        return false;
                }

                if (keyvalue == 0)
                    keyvalue = tmpkys.Min();
                return true;
            }

            return false;
        }
        /// <summary>
        /// Treats the set as a triple run plus one extra card per triple. The run length is total /
        /// 4, and FindFeiji returns every key that starts such a run with three or more cards per
        /// key. Those start keys must themselves be gap-free and hold three or more, and keyvalue
        /// is the lowest one. For example, 333 444 5 6 has length 2, start keys [3] and keyvalue 3.
        /// </summary>
        private static bool IsFeijhiDan(Dictionary<int, int> cardsStat, List<int> cardkeys, out int keyvalue)
        {
            keyvalue = 0;
            if (cardkeys.Count < 2)
                return false;
            int totalcardnum = 0;
            foreach (int value in cardsStat.Values)
            {
                totalcardnum += value;
            }
            // This early exit needs both an odd total and fewer than eight cards. GetCardType only
            // calls the method for totals divisible by four.
            if (totalcardnum % 2 != 0 && totalcardnum < 8) return false;

            // Counts above three are accepted, so 3333 444 5 also passes: start key 3, with the
            // fourth 3 serving as one of the extra cards.
            List<int> tmpkys = FindFeiji(cardsStat, cardkeys, 0, totalcardnum / 4, false);
            if (tmpkys.Count == 0 || tmpkys.Max() > CARDKEYA)
            {
                return false;
            }
            if (tmpkys.Max() - tmpkys.Min() + 1 == tmpkys.Count)
            {
                for (int i = 0; i < tmpkys.Count; i++)
                {
                    if (cardsStat[tmpkys[i]] < 3)
                        return false;
                }

                if (keyvalue == 0)
                    keyvalue = tmpkys.Min();
                return true;
            }

            return false;
        }
        /// <summary>
        /// Treats the set as a run of exact triples plus one pair per triple. Every key must hold
        /// two, three or four cards, and the run length is total / 5. FindFeiji must find start
        /// keys whose run keys hold exactly three, and CheckDuiZiCount must confirm the rest splits
        /// into exactly that many pairs. 333 444 55 66 passes with keyvalue 3. 333 444 5555 also
        /// passes because a four counts as two pairs.
        /// </summary>
        private static bool IsFeijhiDui(Dictionary<int, int> cardsStat, List<int> cardkeys, out int keyvalue)
        {
            keyvalue = 0;
            if (cardkeys.Count < 3)
                return false;
            int totalcardnum = 0;
            foreach (int value in cardsStat.Values)
            {
                // A count of one, or of five or more, rejects the set at once, so a loose single
                // or an oversized key can never be part of this shape.
                if (value != 2 && value != 3 && value != 4) return false;
                totalcardnum += value;

            }

            int feijCount = totalcardnum / 5;

            List<int> tmpkys = FindFeiji(cardsStat, cardkeys, 0, feijCount, true);
            if (tmpkys.Count == 0 || tmpkys.Max() > CARDKEYA)
            {
                return false;
            }

            if (!CheckDuiZiCount(cardsStat, cardkeys, tmpkys, feijCount)) return false;

            if (tmpkys.Max() - tmpkys.Min() + 1 == tmpkys.Count)
            {
                for (int i = 0; i < tmpkys.Count; i++)
                {
                    if (cardsStat[tmpkys[i]] != 3)
                        return false;
                }

                if (keyvalue == 0)
                    keyvalue = tmpkys.Min();
                return true;
            }

            return false;

        }
        /// <summary>
        /// 检查飞机带对子的个数是否合法
        /// </summary>
        /// <returns></returns>
        private static bool CheckDuiZiCount(Dictionary<int, int> _cardsStat, List<int> _cardkeys, List<int> tmpkys, int feijiCount)
        {
            // Tries each candidate start key in turn. It removes three cards from each of the
            // feijiCount run keys in a fresh GameUtils.Clone of the counts. It then requires every
            // remaining count to be even and the pairs to total feijiCount. The first start key
            // that works returns true. An empty tmpkys returns the initial true, which is why
            // IsFeijhiDui rejects an empty list before calling.
            bool DuiCountisVaild = true;


            Dictionary<int, int> cardsStatTmp = new Dictionary<int, int>();
            foreach (int key in tmpkys)
            {
                DuiCountisVaild = true;
                cardsStatTmp.Clear();
                cardsStatTmp = GameUtils.Clone(_cardsStat);

                for (int i = 0; i < feijiCount; i++)
                {
                    // FindFeiji returns only start keys whose next feijiCount - 1 keys are
                    // present, so key + i is always in the dictionary here.
                    cardsStatTmp[key + i] -= 3;
                }

                int pairCount = 0;
                foreach (int _key in cardsStatTmp.Keys)
                {
                    int count = cardsStatTmp[_key];
                    // An odd leftover, such as three 5s beside the run, cannot be split into
                    // pairs. A leftover of four counts as two pairs.
                    if (count != 0 && count % 2 > 0)
                    {
                        DuiCountisVaild = false;
                        break;
                    }
                    pairCount = pairCount + count / 2;
                }

                // For example, 333 444 55 66 77 leaves three pairs for a run of two, so this start
                // key is rejected.
                if (pairCount != feijiCount)
                    DuiCountisVaild = false;

                if (DuiCountisVaild)
                    return DuiCountisVaild;
            }

            return DuiCountisVaild;
        }

        /// <summary>
        /// Six cards in two or three keys around a key holding four or more. With two keys the
        /// other must be a pair (7777 33); with three keys the other two must be singles (7777 3
        /// 5). keyvalue is the key of four or more. 666 33 4 has no such key, so keyvalue stays 0
        /// and the test fails.
        /// </summary>
        private static bool IsSiDaiDan(Dictionary<int, int> cardsStat, List<int> cardkeys, out int keyvalue)
        {
            keyvalue = 0;
            if (cardkeys.Count < 2)
                return false;

            int countsum = 0;
            foreach (int item in cardsStat.Values)
            {
                countsum += item;
            }
            if (countsum != 6) return false;

            foreach (KeyValuePair<int, int> item in cardsStat)
            {
                if (item.Value >= 4)
                {
                    keyvalue = item.Key;

                }
            }

            if (cardsStat.Count == 2)
            {
                foreach (int key in cardsStat.Keys)
                {
                    if (key != keyvalue && cardsStat[key] != 2) return false;
                }
            }
            else if (cardsStat.Count == 3)
            {
                foreach (int key in cardsStat.Keys)
                {
                    if (key != keyvalue && cardsStat[key] != 1) return false;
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
        /// Eight cards in two or three keys. If every key holds four (two fours), keyvalue is the
        /// larger key. Otherwise keyvalue is a key holding four or more, and every other key must
        /// hold exactly two, e.g. 9999 55 66 with keyvalue 9.
        /// </summary>
        private static bool IsSiDaiDui(Dictionary<int, int> cardsStat, List<int> cardkeys, out int keyvalue)
        {
            keyvalue = 0;
            if (cardkeys.Count != 2 && cardkeys.Count != 3)
                return false;

            int countsum = 0;
            foreach (int item in cardsStat.Values)
            {
                countsum += item;
            }
            if (countsum != 8) return false;



            bool sidaier = true;
            foreach (KeyValuePair<int, int> item in cardsStat)
            {
                if (item.Value != 4)
                {
                    sidaier = false;
                    break;
                }
                // Tracks the largest key, so two fours rank by their upper four: 3333 5555 gets 5.
                if (item.Key > keyvalue)
                {
                    keyvalue = item.Key;
                }
            }

            if (sidaier && keyvalue > 0)
            {
                return true;
            }

            // Reached when not every key holds four. A 5 + 3 split finds the five here but then
            // fails the pair test below.
            foreach (KeyValuePair<int, int> item in cardsStat)
            {
                if (item.Value >= 4)
                {
                    keyvalue = item.Key;

                }
            }

            foreach (int key in cardsStat.Keys)
            {
                if (key != keyvalue && cardsStat[key] != 2) return false;
            }

            if (keyvalue > 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns every key that can start a run of count consecutive keys above cardvalue,
        /// skipping runs that begin or end on CARDKEYE. withPair demands exactly three cards per
        /// run key; otherwise three or more is enough. Keys must be ascending and distinct, because
        /// gap-freeness is checked only at the run's two ends. For example, keys 3, 4 and 5 with
        /// three cards each and count 2 give [3, 4].
        /// </summary>
        private static List<int> FindFeiji(Dictionary<int, int> cardsStat, List<int> cardkeys, int cardvalue, int count, bool withPair = false)
        {
            List<int> tmpkys = new List<int>();
            // A run of zero keys has nothing to find, e.g. total / 4 when fewer than four cards
            // were counted.
            if (count == 0)
            {
                return tmpkys;
            }
            // A run this long that starts above cardvalue would end at CARDKEYE or later, so the
            // search is skipped.
            if (cardvalue + count - 1 >= CARDKEYA)
            {
                return tmpkys;
            }

            for (int i = 0; i < cardkeys.Count; i++)
            {
                if (cardkeys[i] != CARDKEYE && cardkeys[i] > cardvalue
                    && i + count - 1 < cardkeys.Count
                    && cardkeys[i + count - 1] == cardkeys[i] + count - 1 && cardkeys[i + count - 1] != CARDKEYE)
                {
                    bool exist = true;
                    for (int j = i; j < i + count; j++)
                    {
                        if (withPair)
                        {
                            if (cardsStat[cardkeys[j]] != 3)
                            {
                                exist = false;
                                break;
                            }
                        }
                        else
                        {
                            if (cardsStat[cardkeys[j]] < 3)
                            {
                                exist = false;
                                break;
                            }
                        }
                    }
                    if (exist)
                    {
                        tmpkys.Add(cardkeys[i]);
                    }
                }
            }
            return tmpkys;
        }

        /// <summary>
        /// 获取需要出牌的提示 cardsDict 值为已经从小到大排序的 cardkeys 为 cardsDict 的键集合并排序
        /// GetDanTip GetDuiTip，GetSanzhangTip， GetDanShunTip，GetShuangShunTip，GetSanShunTip，GetFengjiDan，GetFengjiDui，GetSiDai2
        /// </summary>
        public static List<List<int>> GetDanTipBySort(Dictionary<int, List<int>> cardsDict, Dictionary<int, int> cardsStat, List<int> cardkeys, int cardvalue)
        {
            // Builds hints to beat a single card of key cardvalue, ordered from the lightest break
            // of the hand to bombs. Every hint except the bombs is a one-card list. Non-joker keys
            // holding four or more are never split here; they only appear as whole bombs. Steps
            // that use AddListToList drop a hint equal to one already listed.
            List<List<int>> tipslist = new List<List<int>>();

            List<int> hlszkeys = new List<int>();
            List<List<int>> cards4szlist;
            // Precomputes the shapes the steps avoid breaking early. hlszkeys holds the keys in
            // straights where at least half the keys are single. hlszkeyszlist holds their
            // gap-free groups, with zhastatelist flagging groups that contain a key of four or
            // more. ldkeys holds the keys of pair runs and fjkeys the keys of triple runs.
            List<List<int>> szlist = GetHeliShunziKeys(cardkeys, cardsDict, out cards4szlist, out hlszkeys, 0);
            List<bool> zhastatelist = new List<bool>();
            List<List<int>> hlszkeyszlist = GetShunziKeyList(hlszkeys, cardsStat, out zhastatelist);// 合理顺子icket集合
            List<int> ldkeys = new List<int>();
            GetLianduis(cardkeys, cardsDict, cardsStat, out ldkeys);
            List<int> fjkeys = new List<int>();
            GetFeijis(cardkeys, cardsDict, cardsStat, out fjkeys);


            // True when both joker keys are held. The single-joker step and the pair step then
            // leave jokers alone, and GetAllZha offers them together as one bomb.
            bool wangfire = CheckWangFire(cardsStat);

            //step 1 找一张牌单出
            foreach (int key in cardkeys)
            {
                // Step 1 offers the first card of each key held once, above cardvalue and outside
                // any preferred straight, in ascending key order.
                if (key > cardvalue && key != CARDKEYXW && key != CARDKEYDW && cardsStat[key] == 1 && hlszkeys.IndexOf(key) == -1)
                {
                    List<int> tmpcards = new List<int>();
                    tmpcards.Add(cardsDict[key][0]);
                    tipslist.Add(tmpcards);
                }
            }
            if (!wangfire)
            {
                List<int> wangscards = new List<int>();
                // Only one joker is offered: the small one if held, above cardvalue and not
                // doubled; otherwise the big one under the same tests. The joker id is used
                // directly as the card.
                if (CARDKEYXW > cardvalue && cardsStat.ContainsKey(CARDKEYXW) && cardsStat[CARDKEYXW] != 2)
                {
                    wangscards.Add(CARDKEYXW);
                    tipslist.Add(wangscards);
                }
                else if (CARDKEYDW > cardvalue && cardsStat.ContainsKey(CARDKEYDW) && cardsStat[CARDKEYDW] != 2)
                {
                    wangscards.Add(CARDKEYDW);
                    tipslist.Add(wangscards);
                }

            }

            //step 2 找一对
            foreach (int key in cardkeys)
            {
                // Step 2 splits a pair that belongs to no pair run and no preferred straight,
                // offering one of its cards.
                if (key > cardvalue && cardsStat[key] == 2 && ldkeys.IndexOf(key) == -1 && hlszkeys.IndexOf(key) == -1)
                {
                    if (wangfire)
                    {
                        if (key == CARDKEYDW || key == CARDKEYXW) continue;
                    }
                    List<int> tmpcards = new List<int>();
                    tmpcards.Add(cardsDict[key][0]);
                    AddListToList(tipslist, tmpcards);
                }
            }


            //step 3 3>= 单出顺子 keyzhalist, zhastatelist;
            for (int number0 = 0; number0 < 3; number0++)
            {
                // Step 3 takes cards from straight groups that contain a key of four or more. The
                // outer loop over number0 sets the order: keys held once, then twice, then three
                // times.
                for (int i = 0; i < hlszkeyszlist.Count; i++)
                {
                    foreach (int value in hlszkeyszlist[i])
                    {
                        if (value > cardvalue && cardsStat[value] == number0 + 1 && zhastatelist[i])
                        {
                            List<int> tmpcards = new List<int>();
                            tmpcards.Add(cardsDict[value][0]);
                            AddListToList(tipslist, tmpcards);
                        }
                    }
                }
            }

            //step 4 3
            foreach (int key in cardkeys)
            {
                // Step 4 splits a lone triple, meaning a key of three outside pair runs, triple
                // runs and preferred straights.
                if (key > cardvalue && cardsStat[key] == 3 && ldkeys.IndexOf(key) == -1 && fjkeys.IndexOf(key) == -1 && hlszkeys.IndexOf(key) == -1)
                {
                    List<int> tmpcards = new List<int>();
                    tmpcards.Add(cardsDict[key][0]);
                    AddListToList(tipslist, tmpcards);
                }
            }

            // step 4.5 打顺子
            for (int i = 0; i < hlszkeyszlist.Count; i++)
            {
                // Step 4.5 then breaks straight groups without a key of four or more, preferring
                // keys held twice, then three times, then once.
                foreach (int value in hlszkeyszlist[i])
                {
                    if (value > cardvalue && cardsStat[value] == 2 && !zhastatelist[i])
                    {
                        List<int> tmpcards = new List<int>();
                        tmpcards.Add(cardsDict[value][0]);
                        AddListToList(tipslist, tmpcards);
                    }
                }
            }
            for (int i = 0; i < hlszkeyszlist.Count; i++)
            {
                foreach (int value in hlszkeyszlist[i])
                {
                    if (value > cardvalue && cardsStat[value] == 3 && !zhastatelist[i])
                    {
                        List<int> tmpcards = new List<int>();
                        tmpcards.Add(cardsDict[value][0]);
                        AddListToList(tipslist, tmpcards);
                    }
                }
            }
            for (int i = 0; i < hlszkeyszlist.Count; i++)
            {
                foreach (int value in hlszkeyszlist[i])
                {
                    if (value > cardvalue && cardsStat[value] == 1 && !zhastatelist[i])
                    {
                        List<int> tmpcards = new List<int>();
                        tmpcards.Add(cardsDict[value][0]);
                        AddListToList(tipslist, tmpcards);
                    }
                }
            }


            //step 4.6 连对拆单张 和3带1
            foreach (int key in ldkeys)
            {
                // Step 4.6 splits pair runs, keys held twice before keys held three times, and
                // finally keys of triple runs.
                if (key > cardvalue && cardsStat[key] == 2)
                {
                    List<int> tmpcards = new List<int>();
                    tmpcards.Add(cardsDict[key][0]);
                    AddListToList(tipslist, tmpcards);
                }
            }
            foreach (int key in ldkeys)
            {
                if (key > cardvalue && cardsStat[key] == 3)
                {
                    List<int> tmpcards = new List<int>();
                    tmpcards.Add(cardsDict[key][0]);
                    AddListToList(tipslist, tmpcards);
                }
            }
            foreach (int key in cardkeys)
            {
                if (key > cardvalue && cardsStat[key] == 3 && fjkeys.IndexOf(key) != -1)
                {
                    List<int> tmpcards = new List<int>();
                    tmpcards.Add(cardsDict[key][0]);
                    AddListToList(tipslist, tmpcards);
                }
            }


            //step 5.0 炸弹
            List<List<int>> zhatips = GetAllZha(cardkeys, cardsDict, cardsStat, new List<int>());
            // Bombs come last. GetAllZha is given an empty upcards, so every bomb of four or more
            // is kept, along with the held jokers when there are at least two of them.
            foreach (List<int> tipcards in zhatips)
            {
                tipslist.Add(tipcards);
            }

            return tipslist;
        }
        /// <summary>
        /// 获取合理顺子的索引表
        /// 
        ///  cardKeys 排序的
        /// </summary>
        /// <param name="cardKeys">牌面键集合</param>
        /// <param name="cardsDict">牌面字典</param>
        /// <param name="bhlsz">不合理的顺子</param>
        /// <param name="hlszkeys">合理顺子的所有键</param>
        /// <returns></returns>
        public static List<List<int>> GetHeliShunziKeys(List<int> cardKeys, Dictionary<int, List<int>> cardsDict, out List<List<int>> bhlsz, out List<int> hlszkeys, int cardvalue = 0)
        {
            // Scans window lengths from the number of keys down to 5 and, at each length, every
            // start index. A window qualifies when its keys are gap-free, above cardvalue and end
            // at CARDKEYA or lower. It becomes a preferred straight (result, with its keys in
            // hlszkeys) when at least ceil(length / 2) of its keys hold exactly one card;
            // otherwise it goes to bhlsz. Overlapping windows are all kept: keys 3 to 9 held once
            // give one 7-card, two 6-card and three 5-card straights.
            List<List<int>> result = new List<List<int>>();
            int mineKey = -1;
            int shunziCount = -1;

            bhlsz = new List<List<int>>();//不合理的顺子

            hlszkeys = new List<int>();
            for (int count = cardKeys.Count; count >= 5; count--)
            {
                // This stops the whole scan, not just the current length, as soon as a window of
                // this length above cardvalue would reach CARDKEYE. Every caller in this file
                // passes 0.
                if (cardvalue + count - 1 >= CARDKEYE)
                {
                    return result;
                }
                for (int i = 0; i < cardKeys.Count; i++)
                {
                    // The end-minus-start test proves the window is gap-free only because cardKeys
                    // is ascending and holds each key once.
                    if (cardKeys[i] > cardvalue && i + count - 1 < cardKeys.Count && cardKeys[i + count - 1] == cardKeys[i] + count - 1 && cardKeys[i] + count - 1 <= CARDKEYA)
                    {
                        // A 5-key window needs 3 singles (CeilToInt of 2.5), and a 6-key window
                        // also needs 3. Keys 3 to 7 held 1, 1, 2, 2, 2 have only two singles and
                        // become an unpreferred straight.
                        int minCount = Mathf.CeilToInt(count * 1f / 2f);
                        int dancount = 0;
                        for (int j = i; j < i + count; j++)
                        {
                            if (cardsDict[cardKeys[j]].Count == 1)
                            {
                                dancount++;
                            }
                        }
                        if (dancount >= minCount)
                        {
                            mineKey = cardKeys[i]; shunziCount = count;
                            List<int> bestShunzi = new List<int>();
                            for (int j = 0; j < shunziCount; j++)
                            {
                                bestShunzi.Add(cardsDict[mineKey + j][0]);
                                // hlszkeys keeps discovery order, longest windows first, so it is
                                // ascending only within each window. GetShunziKeyList groups
                                // entries by adjacency in that order.
                                if (hlszkeys.IndexOf(cardKeys[i] + j) == -1)
                                {
                                    hlszkeys.Add(cardKeys[i] + j);
                                }

                            }
                            result.Add(bestShunzi);
                        }
                        else
                        {
                            mineKey = cardKeys[i]; shunziCount = count;
                            List<int> unbestShunzi = new List<int>();
                            for (int j = 0; j < shunziCount; j++)
                            {
                                unbestShunzi.Add(cardsDict[mineKey + j][0]);
                            }
                            // Unpreferred straights still reach callers through bhlsz;
                            // GetDanShunTipBySort offers them after bombs.
                            bhlsz.Add(unbestShunzi);
                        }
                    }
                }

            }


            return result;
        }
        /// <summary>
        /// 将元素加到集合中
        /// </summary>
        /// <param name="addTo">加进去的集合</param>
        /// <param name="list">添加的集合</param>
        /// <returns></returns>
        public static List<List<int>> AddListToList(List<List<int>> addTo, List<int> list)
        {
            // Appends list unless addTo already holds a list of the same length with the same ids
            // at the same positions. The break leaves canadd false only after a full match, and an
            // empty addTo always accepts. The same addTo instance is returned, so callers may
            // ignore the return value.
            bool canadd = true;

            foreach (List<int> list0 in addTo)
            {
                if (list0.Count != list.Count)
                {
                    canadd = true;
                    continue;
                }
                canadd = false;
                bool tryadd = true;
                for (int i = 0; tryadd && i < list.Count; i++)
                {
                    if (list0[i] != list[i])
                    {
                        canadd = true;
                        break;
                    }
                }
                if (!canadd)
                    break;
            }

            if (canadd)
                addTo.Add(list);

            return addTo;
        }

        /// <summary>
        /// 跟牌分析
        /// GetDanTip GetDuiTip，GetSanzhangTip， GetDanShunTip，GetShuangShunTip，GetSanShunTip，GetFengjiDan，GetFengjiDui，GetSiDai2
        /// </summary>
        public static List<List<int>> GetDuiTipBySort(Dictionary<int, List<int>> cardsDict, Dictionary<int, int> cardsStat, List<int> cardkeys, int cardvalue)
        {
            // Builds two-card hints to beat a pair of key cardvalue, using the same precomputed
            // shapes as the single-card hints. The order is: free pairs; pairs, then triples, from
            // straight groups with a key of four or more; lone triples; triples, then pairs, from
            // the other straight groups; pair runs; triple runs; then bombs. Each hint is the
            // first two cards of one key, and keys of four or more are never split.
            List<List<int>> tipslist = new List<List<int>>();
            List<List<int>> cards4szlist;
            List<int> hlszkeys = new List<int>();
            List<List<int>> szlist = GetHeliShunziKeys(cardkeys, cardsDict, out cards4szlist, out hlszkeys, 0);

            List<bool> zhastatelist = new List<bool>();
            List<List<int>> hlszkeyszlist = GetShunziKeyList(hlszkeys, cardsStat, out zhastatelist);// 合理顺子icket集合

            List<int> ldkeys = new List<int>();
            GetLianduis(cardkeys, cardsDict, cardsStat, out ldkeys);
            List<int> fjkeys = new List<int>();
            GetFeijis(cardkeys, cardsDict, cardsStat, out fjkeys);

            bool wangfire = CheckWangFire(cardsStat);

            //step 1 找一对
            foreach (int key in cardkeys)
            {
                // A doubled joker id is skipped when both joker keys are held, since GetAllZha
                // then lists all the jokers together as one bomb.
                if (key > cardvalue && cardsStat[key] == 2 && ldkeys.IndexOf(key) == -1 && hlszkeys.IndexOf(key) == -1)
                {
                    if (wangfire)
                    {
                        if (key == CARDKEYDW || key == CARDKEYXW) continue;
                    }
                    List<int> tmpcards = new List<int>();
                    tmpcards.Add(cardsDict[key][0]);
                    tmpcards.Add(cardsDict[key][1]);
                    // This first step adds directly. A key appears once in cardkeys, so no
                    // duplicate can arise yet; later steps go through AddListToList.
                    tipslist.Add(tmpcards);

                }
            }

            //step 2.0 不砸牌顺子拆顺子
            for (int i = 0; i < hlszkeyszlist.Count; i++)
            {
                foreach (int value in hlszkeyszlist[i])
                {
                    if (value > cardvalue && cardsStat[value] == 2 && zhastatelist[i])
                    {
                        List<int> tmpcards = new List<int>();
                        tmpcards.Add(cardsDict[value][0]);
                        tmpcards.Add(cardsDict[value][1]);
                        AddListToList(tipslist, tmpcards);
                    }
                }
            }
            for (int i = 0; i < hlszkeyszlist.Count; i++)
            {
                foreach (int value in hlszkeyszlist[i])
                {
                    if (value > cardvalue && cardsStat[value] == 3 && zhastatelist[i])
                    {
                        List<int> tmpcards = new List<int>();
                        tmpcards.Add(cardsDict[value][0]);
                        tmpcards.Add(cardsDict[value][1]);
                        AddListToList(tipslist, tmpcards);
                    }
                }
            }
            //step 2.1 拆三张
            foreach (int key in cardkeys)
            {
                // A lone triple is a key of three outside pair runs, triple runs and preferred
                // straights; two of its three cards are offered.
                if (key > cardvalue && cardsStat[key] == 3 && ldkeys.IndexOf(key) == -1 && fjkeys.IndexOf(key) == -1 && hlszkeys.IndexOf(key) == -1)
                {
                    List<int> tmpcards = new List<int>();
                    tmpcards.Add(cardsDict[key][0]);
                    tmpcards.Add(cardsDict[key][1]);
                    AddListToList(tipslist, tmpcards);
                }
            }

            // step 2.2 砸牌顺子的拆顺子
            for (int i = 0; i < hlszkeyszlist.Count; i++)
            {
                foreach (int value in hlszkeyszlist[i])
                {
                    if (value > cardvalue && cardsStat[value] == 3 && !zhastatelist[i])
                    {
                        List<int> tmpcards = new List<int>();
                        tmpcards.Add(cardsDict[value][0]);
                        tmpcards.Add(cardsDict[value][1]);
                        AddListToList(tipslist, tmpcards);
                    }
                }
            }
            for (int i = 0; i < hlszkeyszlist.Count; i++)
            {
                foreach (int value in hlszkeyszlist[i])
                {
                    if (value > cardvalue && cardsStat[value] == 2 && !zhastatelist[i])
                    {
                        List<int> tmpcards = new List<int>();
                        tmpcards.Add(cardsDict[value][0]);
                        tmpcards.Add(cardsDict[value][1]);
                        AddListToList(tipslist, tmpcards);
                    }
                }
            }

            //step 2.3 连对拆对子
            if (ldkeys.Count > 0)
            {
                // Pair runs come next, keys held twice before keys held three times.
                foreach (int key in ldkeys)
                {
                    if (key > cardvalue && cardsStat[key] == 2)
                    {
                        List<int> tmpcards = new List<int>();
                        tmpcards.Add(cardsDict[key][0]);
                        tmpcards.Add(cardsDict[key][1]);
                        AddListToList(tipslist, tmpcards);
                    }
                }
                foreach (int key in ldkeys)
                {
                    if (key > cardvalue && cardsStat[key] == 3)
                    {
                        List<int> tmpcards = new List<int>();
                        tmpcards.Add(cardsDict[key][0]);
                        tmpcards.Add(cardsDict[key][1]);
                        AddListToList(tipslist, tmpcards);
                    }
                }
            }


            //step 3 飞机拆
            if (fjkeys.Count > 0)
            {
                // Triple runs are split last before bombs, giving two of each key's three cards.
                foreach (int key in fjkeys)
                {
                    if (key > cardvalue && cardsStat[key] == 3)
                    {
                        List<int> tmpcards = new List<int>();
                        tmpcards.Add(cardsDict[key][0]);
                        tmpcards.Add(cardsDict[key][1]);
                        AddListToList(tipslist, tmpcards);
                    }
                }
            }

            //step 4.0 炸弹
            List<List<int>> zhatips = GetAllZha(cardkeys, cardsDict, cardsStat, new List<int>());
            foreach (List<int> tipcards in zhatips)
            {
                tipslist.Add(tipcards);
            }

            return tipslist;
        }

        public static List<List<int>> GetSanzhangTipBySort(Dictionary<int, List<int>> cardsDict, Dictionary<int, int> cardsStat, List<int> cardkeys, int cardvalue)
        {
            // Three-card hints to beat a triple of key cardvalue: every key held exactly three,
            // then bombs, then the first three cards of each key holding four or more.
            List<List<int>> tipslist = new List<List<int>>();

            List<int> hlszkeys = new List<int>();
            List<List<int>> cards4szlist;
            List<List<int>> szlist = GetHeliShunziKeys(cardkeys, cardsDict, out cards4szlist, out hlszkeys, 0);

            List<int> ldkeys = new List<int>();
            GetLianduis(cardkeys, cardsDict, cardsStat, out ldkeys);
            List<int> fjkeys = new List<int>();
            GetFeijis(cardkeys, cardsDict, cardsStat, out fjkeys);

            //step 1 找3张
            foreach (int key in cardkeys)
            {
                if (key > cardvalue && cardsStat[key] == 3)
                {
                    List<int> tmpcards = new List<int>();
                    tmpcards.Add(cardsDict[key][0]);
                    tmpcards.Add(cardsDict[key][1]);
                    tmpcards.Add(cardsDict[key][2]);
                    tipslist.Add(tmpcards);

                }
            }

            //step 2 炸弹
            List<List<int>> zhatips = GetAllZha(cardkeys, cardsDict, cardsStat, new List<int>());
            foreach (List<int> tipcards in zhatips)
            {
                tipslist.Add(tipcards);
            }

            // step 3 4>= 拆炸弹 
            foreach (int key in cardkeys)
            {
                // Breaking a key of four or more comes after the whole bombs, so three cards taken
                // from a bomb key are the last suggestions. AddListToList keeps out a list
                // identical to one already present.
                if (cardsStat[key] >= 4 && key > cardvalue)
                {
                    List<int> tmpcards = new List<int>();
                    tmpcards.Add(cardsDict[key][0]);
                    tmpcards.Add(cardsDict[key][1]);
                    tmpcards.Add(cardsDict[key][2]);
                    AddListToList(tipslist, tmpcards);
                }
            }




            return tipslist;
        }

        /// <summary>
        /// 3带1提示
        /// (AAA4 2 2 带1:能被提示的大于3带1，且带牌大于car带牌的情况，如果带最优的正好和car相等，再判断car是否能被拆，最优的牌不能拆，如果car能拆，将带次优的)
        /// 
        /// CardType.DanZhang, CardType.DuiZi, CardType.BombCard, CardType.WangBomb, CardType.Sandaiyi
        /// 
        /// </summary>
        public static List<List<int>> GetSanDai1TipBySort(Dictionary<int, List<int>> cardsDict, Dictionary<int, int> cardsStat, List<int> cardkeys, int cardvalue)
        {
            // Four-card hints of a triple plus one, to beat key cardvalue. Each key held exactly
            // three gets at most one hint, with its kicker chosen by choiceDanzhangForSandai.
            // Bombs follow. Only when no triple-plus-one was found are triples combined with a
            // card from a four, or, failing that and with both jokers held, with the small joker.
            // Keys held exactly four come last, split into three plus a kicker.
            List<List<int>> tipslist = new List<List<int>>();
            List<int> tmpcards = new List<int>();

            bool wangfire = CheckWangFire(cardsStat);
            //step 1 三
            foreach (int key in cardkeys)
            {
                if (key > cardvalue && cardsStat[key] == 3)
                {
                    // choiceDanzhangForSandai returns at most one card, so this loop adds at most
                    // one hint per key. The key test drops a kicker of the triple's own key.
                    foreach (int item in choiceDanzhangForSandai(cardsDict, cardsStat, cardkeys, key))
                    {
                        if (key != DDZBoomGoCardHelper.GetCardKey(item))
                        {
                            List<int> tmpkys = new List<int>();
                            tmpkys.Add(cardsDict[key][0]);
                            tmpkys.Add(cardsDict[key][1]);
                            tmpkys.Add(cardsDict[key][2]);
                            tmpkys.Add(item);
                            tipslist.Add(tmpkys);
                        }
                    }
                }
            }

            // Recorded before bombs are appended, so the fallback below depends only on whether
            // step 1 found anything.
            bool zha_or_lianzha = tipslist.Count == 0;

            //step 2 炸弹
            List<List<int>> zhatips = GetAllZha(cardkeys, cardsDict, cardsStat, new List<int>());
            foreach (List<int> tipcards in zhatips)
            {
                tipslist.Add(tipcards);

            }
            if (zha_or_lianzha)
            {
                bool dai4 = true;
                foreach (int key1 in cardkeys)
                {
                    if (key1 > cardvalue && cardsStat[key1] == 3)
                    {
                        foreach (int key2 in cardkeys)
                        {
                            // Every other key holding exactly four supplies its first card as a
                            // kicker, giving one hint per such pairing.
                            if (key1 != key2 && cardsStat[key2] == 4)
                            {
                                List<int> tmpkys = new List<int>();
                                tmpkys.Add(cardsDict[key1][0]);
                                tmpkys.Add(cardsDict[key1][1]);
                                tmpkys.Add(cardsDict[key1][2]);
                                tmpkys.Add(cardsDict[key2][0]);
                                tipslist.Add(tmpkys);
                                dai4 = false;

                            }
                        }
                    }
                }
                // The small joker id is appended as the kicker only when no four could be broken
                // and both joker keys are held.
                if (dai4 && wangfire)
                {
                    foreach (int key in cardkeys)
                    {
                        if (key > cardvalue && cardsStat[key] == 3)
                        {
                            List<int> tmpkys = new List<int>();
                            tmpkys.Add(cardsDict[key][0]);
                            tmpkys.Add(cardsDict[key][1]);
                            tmpkys.Add(cardsDict[key][2]);
                            tmpkys.Add(CARDKEYXW);
                            tipslist.Add(tmpkys);
                            continue;
                        }
                    }
                }
            }




            // step 3 4s
            foreach (int key in cardkeys)
            {
                // For a key of exactly four, choiceDanzhangForSandai removes three of them, so one
                // copy remains in its working copy of the hand; the key test also stops that copy
                // from becoming the kicker.
                if (cardsStat[key] == 4 && key > cardvalue)
                {

                    foreach (int item in choiceDanzhangForSandai(cardsDict, cardsStat, cardkeys, key))
                    {
                        if (key != DDZBoomGoCardHelper.GetCardKey(item))
                        {
                            List<int> tmpkys = new List<int>();
                            tmpkys.Add(cardsDict[key][0]);
                            tmpkys.Add(cardsDict[key][1]);
                            tmpkys.Add(cardsDict[key][2]);
                            tmpkys.Add(item);
                            tipslist.Add(tmpkys);
                        }
                    }

                }
            }

            return tipslist;
        }

        /// <summary>
        /// 3带2提示 AAA4 3 3  带2(能被提示的大于3带2，且带牌大于car带牌的情况，如果car提示[]有多个情况，判断car是否在里面，如果存在，优先에除car以外带牌)
        /// 
        /// CardType.DuiZi, CardType.BombCard, CardType.WangBomb, CardType.SandaiEr
        /// </summary>
        public static List<List<int>> GetSanDai2TipBySort(Dictionary<int, List<int>> cardsDict, Dictionary<int, int> cardsStat, List<int> cardkeys, int cardvalue)
        {
            // Five-card hints of a triple plus a pair, built the same way as the triple-plus-one
            // hints, with choiceDuiForSandai picking the pair. The four-breaking fallback accepts
            // keys of four or more and takes their first two cards. The joker fallback appends
            // CARDKEYXW twice. Step 3 covers every key of four or more.
            List<List<int>> tipslist = new List<List<int>>();
            List<int> tmpcards = new List<int>();


            bool wangfire = CheckWangFire(cardsStat);

            //step 1 三
            foreach (int key in cardkeys)
            {
                if (key > cardvalue && cardsStat[key] == 3)
                {
                    tmpcards = choiceDuiForSandai(cardsDict, cardsStat, cardkeys, key);
                    // choiceDuiForSandai returns fewer than two cards when nothing usable is left,
                    // so the count is checked. The key test compares the first pair card with the
                    // triple's key.
                    if (tmpcards.Count >= 2 && key != DDZBoomGoCardHelper.GetCardKey(tmpcards[0]))
                    {
                        List<int> szangdai1 = new List<int>();
                        szangdai1.Add(cardsDict[key][0]);
                        szangdai1.Add(cardsDict[key][1]);
                        szangdai1.Add(cardsDict[key][2]);
                        szangdai1.Add(tmpcards[0]);
                        szangdai1.Add(tmpcards[1]);
                        tipslist.Add(szangdai1);
                    }

                }
            }

            bool zha_or_lianzha = tipslist.Count == 0;

            //step 2 炸弹
            List<List<int>> zhatips = GetAllZha(cardkeys, cardsDict, cardsStat, new List<int>());
            foreach (List<int> tipcards in zhatips)
            {
                tipslist.Add(tipcards);

            }
            // As in the triple-plus-one hints, the fallbacks are tried only when no key of exactly
            // three could be paired normally.
            if (zha_or_lianzha)
            {
                bool dai4 = true;
                foreach (int key1 in cardkeys)
                {
                    if (key1 > cardvalue && cardsStat[key1] == 3)
                    {
                        foreach (int key2 in cardkeys)
                        {
                            if (key1 != key2 && cardsStat[key2] >= 4)
                            {
                                List<int> tmpkys = new List<int>();
                                tmpkys.Add(cardsDict[key1][0]);
                                tmpkys.Add(cardsDict[key1][1]);
                                tmpkys.Add(cardsDict[key1][2]);
                                tmpkys.Add(cardsDict[key2][0]);
                                tmpkys.Add(cardsDict[key2][1]);
                                tipslist.Add(tmpkys);
                                dai4 = false;
                            }
                        }
                    }
                }
                if (dai4 && wangfire)
                {
                    foreach (int key in cardkeys)
                    {
                        if (key > cardvalue && cardsStat[key] == 3)
                        {
                            List<int> tmpkys = new List<int>();
                            tmpkys.Add(cardsDict[key][0]);
                            tmpkys.Add(cardsDict[key][1]);
                            tmpkys.Add(cardsDict[key][2]);
                            tmpkys.Add(CARDKEYXW);
                            tmpkys.Add(CARDKEYXW);
                            tipslist.Add(tmpkys);
                            continue;
                        }
                    }
                }
            }

            // step 3 4s
            foreach (int key in cardkeys)
            {
                if (cardsStat[key] >= 4 && key > cardvalue)
                {

                    tmpcards = choiceDuiForSandai(cardsDict, cardsStat, cardkeys, key);
                    if (tmpcards.Count >= 2 && key != DDZBoomGoCardHelper.GetCardKey(tmpcards[0]))
                    {
                        List<int> szangdai1 = new List<int>();
                        szangdai1.Add(cardsDict[key][0]);
                        szangdai1.Add(cardsDict[key][1]);
                        szangdai1.Add(cardsDict[key][2]);
                        szangdai1.Add(tmpcards[0]);
                        szangdai1.Add(tmpcards[1]);
                        tipslist.Add(szangdai1);
                    }

                }
            }



            return tipslist;
        }

        /// <summary>
        /// 单顺提示 3345566
        /// 
        /// CardType.ResType.ShunZi, CardType.WangBomb, CardType.BombCard
        /// </summary>
        public static List<List<int>> GetDanShunTipBySort(Dictionary<int, List<int>> cardsDict, Dictionary<int, int> cardsStat, List<int> cardkeys, int cardvalue, int outcardcount)
        {
            // Straight hints to beat a straight of outcardcount cards whose lowest key is
            // cardvalue. Preferred straights of that length come first, then bombs, then
            // unpreferred straights, those with fewer than half single keys. Each straight is
            // built in ascending key order, so its first card carries its lowest key.
            List<List<int>> tipslist = new List<List<int>>();
            List<int> tmpkeys = new List<int>();

            List<List<int>> cards4szlist;
            List<List<int>> hlszlist = GetHeliShunziKeys(cardkeys, cardsDict, out cards4szlist, out tmpkeys, 0);

            List<int> ldkeys = new List<int>();
            GetLianduis(cardkeys, cardsDict, cardsStat, out ldkeys);
            List<int> fjkeys = new List<int>();
            GetFeijis(cardkeys, cardsDict, cardsStat, out fjkeys);

            //step 1 出本手牌图顺子的顺子 

            for (int i = 0; i < hlszlist.Count; i++)
            {
                // Every straight from GetHeliShunziKeys already ends at CARDKEYA or lower, so only
                // length and start key are tested here.
                if (hlszlist[i].Count == outcardcount && GetCardKey(hlszlist[i][0]) > cardvalue)
                {
                    tipslist.Add(hlszlist[i]);
                }
            }

            //step 3 炸弹
            List<List<int>> zhatips = GetAllZha(cardkeys, cardsDict, cardsStat, new List<int>());
            foreach (List<int> tipcards in zhatips)
            {
                tipslist.Add(tipcards);
            }

            // Unpreferred straights pass the same length and start-key tests, but come after the
            // bombs.
            foreach (List<int> item in cards4szlist)
            {
                if (item.Count == outcardcount && GetCardKey(item[0]) > cardvalue)
                {
                    tipslist.Add(item);
                    continue;
                }
            }


            return tipslist;
        }


        /// <summary>
        /// 双顺提示 33445566   
        /// 
        /// CardType.ResType.ShuangShun, CardType.WangBomb, CardType.BombCard
        /// </summary>
        public static List<List<int>> GetShuangShunTipBySort(Dictionary<int, List<int>> cardsDict, Dictionary<int, int> cardsStat, List<int> cardkeys, int cardvalue, int outcardcount)
        {
            // Pair-run hints to beat a run of outcardcount cards starting at cardvalue. Runs made
            // only of keys held twice come first, then runs that split a key held three times,
            // then bombs, then runs that would break a key of four or more. Each run takes the
            // first two cards of each key, so outcardcount / 2 keys are needed.
            List<List<int>> tipslist = new List<List<int>>();
            List<int> tmpkeys = new List<int>();

            List<List<int>> cards4szlist;
            GetHeliShunziKeys(cardkeys, cardsDict, out cards4szlist, out tmpkeys, 0);

            List<int> ldkeys = new List<int>();
            GetLianduis(cardkeys, cardsDict, cardsStat, out ldkeys);
            List<int> fjkeys = new List<int>();
            GetFeijis(cardkeys, cardsDict, cardsStat, out fjkeys);


            //step 1  连对出连对
            List<List<int>> ld1e2list = GetLianduisJust2(cardkeys, cardsDict, cardsStat);
            // GetLianduisJust2 lists every window of three or more keys in each run of twice-held
            // keys. Longer and shorter runs are therefore all present, and the length test picks
            // the matching ones.
            if (ld1e2list.Count > 0)
            {
                for (int i = 0; i < ld1e2list.Count; i++)
                {
                    if (ld1e2list[i].Count == outcardcount && GetCardKey(ld1e2list[i][0]) > cardvalue)
                    {
                        tipslist.Add(ld1e2list[i]);
                    }
                }
            }

            // Runs including a key of three cost a leftover single of that key, so they are
            // offered only after the pure pair runs.
            List<List<int>> ld1e3checklist = GetLianduisInclude3(cardkeys, cardsDict, cardsStat);
            if (ld1e3checklist.Count > 0)
            {
                for (int i = 0; i < ld1e3checklist.Count; i++)
                {
                    if (ld1e3checklist[i].Count == outcardcount && GetCardKey(ld1e3checklist[i][0]) > cardvalue)
                    {
                        tipslist.Add(ld1e3checklist[i]);
                    }
                }
            }

            //step 3  炸弹
            List<List<int>> zhatips = GetAllZha(cardkeys, cardsDict, cardsStat, new List<int>());
            foreach (List<int> tipcards in zhatips)
            {
                tipslist.Add(tipcards);
            }


            //step 4 小于连对，爆炸（ >= 连对，低于炸弹）
            List<List<int>> ld1e4checksizhalist = GetLianduisInclude4(cardkeys, cardsDict, cardsStat);
            // Runs that would cut into a key of four or more are listed after the bombs
            // themselves.
            if (ld1e4checksizhalist.Count > 0)
            {
                for (int i = 0; i < ld1e4checksizhalist.Count; i++)
                {
                    if (ld1e4checksizhalist[i].Count == outcardcount && GetCardKey(ld1e4checksizhalist[i][0]) > cardvalue)
                    {
                        tipslist.Add(ld1e4checksizhalist[i]);
                    }
                }
            }

            return tipslist;

        }


        /// <summary>
        /// 三顺提示 333444555666 
        /// 
        /// CardType.ResType.SanShun, CardType.WangBomb, CardType.BombCard
        /// </summary>
        public static List<List<int>> GetSanShunTipBySort(Dictionary<int, List<int>> cardsDict, Dictionary<int, int> cardsStat, List<int> cardkeys, int cardvalue, int outcardcount)
        {
            // Triple-run hints to beat a run of outcardcount cards starting at cardvalue, built
            // from keys held exactly three. Runs not bordered by another exact triple come first.
            // Runs that would cut a longer triple run come second, then bombs, then runs using
            // three cards of keys holding four or more.
            List<List<int>> tipslist = new List<List<int>>();
            List<int> tmpkeys = new List<int>();

            List<List<int>> cards4szlist;
            GetHeliShunziKeys(cardkeys, cardsDict, out cards4szlist, out tmpkeys, 0);

            List<int> ldkeys = new List<int>();
            GetLianduis(cardkeys, cardsDict, cardsStat, out ldkeys);
            List<int> fjkeys = new List<int>();
            GetFeijis(cardkeys, cardsDict, cardsStat, out fjkeys);

            //step 1 单纯飞机出 飞机
            List<List<int>> sczlist0 = GetFeijisJust3(cardkeys, cardsDict, cardsStat);
            if (sczlist0.Count > 0)
            {
                for (int i = 0; i < sczlist0.Count; i++)
                {
                    // GetFeijiKeyNum returns 0 for a missing key, so a run at the edge of the hand
                    // counts as unbordered. For example, with 555 666 777 and a 2-key target, [5,
                    // 6] is bordered above by 7 and [6, 7] below by 5, so neither appears in this
                    // step.
                    if (sczlist0[i].Count == outcardcount && GetCardKey(sczlist0[i][0]) > cardvalue && GetFeijiKeyNum(cardsStat, GetCardKey(sczlist0[i][0]) - 1) != 3)
                    {
                        // A neighbour at CARDKEYE cannot extend a run, so a run ending at the ace
                        // counts as unbordered even when three 2s are held.
                        if (GetFeijiKeyNum(cardsStat, GetCardKey(sczlist0[i][sczlist0[i].Count - 1]) + 1) != 3 || GetCardKey(sczlist0[i][sczlist0[i].Count - 1]) + 1 == CARDKEYE)
                        {
                            tipslist.Add(sczlist0[i]);
                        }
                    }
                }
            }

            //step 2 飞机出小于他的飞机 (判断小于他的飞机的最小的Key和小于他飞机的最大的Key数量是否都>=3)
            if (sczlist0.Count > 0)
            {
                for (int i = 0; i < sczlist0.Count; i++)
                {
                    if (sczlist0[i].Count == outcardcount && GetCardKey(sczlist0[i][0]) > cardvalue)
                    {
                        // && binds tighter than ||, so this reads: bordered below, or bordered
                        // above by a key other than CARDKEYE. That is the exact complement of the
                        // step 1 test.
                        if (GetFeijiKeyNum(cardsStat, GetCardKey(sczlist0[i][0]) - 1) == 3 || 
                            GetFeijiKeyNum(cardsStat, GetCardKey(sczlist0[i][sczlist0[i].Count - 1]) + 1)  == 3 && GetCardKey(sczlist0[i][sczlist0[i].Count - 1]) + 1 != CARDKEYE)
                        {
                            tipslist.Add(sczlist0[i]);
                        }
                    }
                }
            }

            //step 4 炸弹
            List<List<int>> zhatips = GetAllZha(cardkeys, cardsDict, cardsStat, new List<int>());
            foreach (List<int> tipcards in zhatips)
            {
                tipslist.Add(tipcards);
            }


            //step 5 小于飞机，爆炸（大于炸弹）
            List<List<int>> sczlist1 = GetFeijisInclude4(cardkeys, cardsDict, cardsStat);
            // Runs that contain a key of four or more use only three cards of each key and are
            // offered after the bombs.
            if (sczlist1.Count > 0)
            {
                for (int i = 0; i < sczlist1.Count; i++)
                {
                    if (sczlist1[i].Count == outcardcount && GetCardKey(sczlist1[i][0]) > cardvalue)
                    {
                        tipslist.Add(sczlist1[i]);
                    }
                }
            }

            return tipslist;
        }

        /// <summary>
        /// 飞机带单张 
        /// 
        /// CardType.ResType.FeijiDan, CardType.WangBomb, CardType.BombCard
        /// </summary>
        public static List<List<int>> GetFeijiDaiDanTipBySort(Dictionary<int, List<int>> cardsDict, Dictionary<int, int> cardsStat, List<int> cardkeys, int cardvalue, int outcardcount)
        {
            // Hints of a triple run with one single per triple for a target of outcardcount cards,
            // so outcardcount / 4 is both the run length in keys and the number of singles. Runs
            // are ordered as in the triple-run hints. Each run gets its singles from
            // choiceDanzhangForFeiji and is kept only when exactly that many come back and none of
            // them is a card of the run.
            List<List<int>> tipslist = new List<List<int>>();
            // For example, an 8-card target means two triples (6 cards) plus two singles.
            int teleDanzhang = outcardcount / 4;
            List<int> danzhanglist = new List<int>();

            // step 1.0 飞机s出 飞机+ d
            List<List<int>> sczlist0 = GetFeijisJust3(cardkeys, cardsDict, cardsStat);
            if (sczlist0.Count > 0)
            {
                for (int i = 0; i < sczlist0.Count; i++)
                {
                    // sczlist0[i].Count is three cards per key, so Count + teleDanzhang equals
                    // outcardcount only for runs of outcardcount / 4 keys.
                    if (sczlist0[i].Count + teleDanzhang == outcardcount && GetCardKey(sczlist0[i][0]) > cardvalue && GetFeijiKeyNum(cardsStat, GetCardKey(sczlist0[i][0]) - 1) != 3)
                    {
                        if (GetFeijiKeyNum(cardsStat, GetCardKey(sczlist0[i][sczlist0[i].Count - 1]) + 1) != 3 || GetCardKey(sczlist0[i][sczlist0[i].Count - 1]) + 1 == CARDKEYE)
                        {
                            List<int> cards3dan1 = new List<int>();
                            danzhanglist = choiceDanzhangForFeiji(cardsDict, cardsStat, cardkeys, sczlist0[i]);
                            if (danzhanglist.Count == teleDanzhang)
                            {
                                bool _break = false;
                                foreach (int _c in sczlist0[i])
                                {
                                    cards3dan1.Add(_c);
                                    // The partly built list is discarded when a run card is also
                                    // among the singles, so no id appears twice in a hint.
                                    if (danzhanglist.IndexOf(_c) != -1)
                                    {
                                        _break = true;
                                        break;
                                    }
                                }
                                if (!_break)
                                {
                                    foreach (int _c in danzhanglist) cards3dan1.Add(_c);
                                    tipslist.Add(cards3dan1);
                                }
                            }
                        }
                    }
                }
            }

            // step 1.1 飞机出飞机 + d
            if (sczlist0.Count > 0)
            {
                for (int i = 0; i < sczlist0.Count; i++)
                {
                    // Runs bordered by another exact triple: the complement of the previous step,
                    // with the same single selection.
                    if (sczlist0[i].Count + teleDanzhang == outcardcount && GetCardKey(sczlist0[i][0]) > cardvalue)
                    {
                        if (GetFeijiKeyNum(cardsStat, GetCardKey(sczlist0[i][0]) - 1) == 3 || GetFeijiKeyNum(cardsStat, GetCardKey(sczlist0[i][sczlist0[i].Count - 1]) + 1)  == 3 && GetCardKey(sczlist0[i][sczlist0[i].Count - 1]) + 1 != CARDKEYE)
                        {
                            List<int> cards3dan1 = new List<int>();
                            danzhanglist = choiceDanzhangForFeiji(cardsDict, cardsStat, cardkeys, sczlist0[i]);
                            if (danzhanglist.Count == teleDanzhang)
                            {
                                bool _break = false;
                                foreach (int _c in sczlist0[i])
                                {
                                    cards3dan1.Add(_c);
                                    if (danzhanglist.IndexOf(_c) != -1)
                                    {
                                        _break = true;
                                        break;
                                    }
                                }
                                if (!_break)
                                {
                                    foreach (int _c in danzhanglist) cards3dan1.Add(_c);
                                    tipslist.Add(cards3dan1);
                                }
                            }
                        }
                    }
                }
            }


            // step 2 炸弹
            List<List<int>> zhatips = GetAllZha(cardkeys, cardsDict, cardsStat, new List<int>());
            foreach (List<int> tipcards in zhatips)
            {
                tipslist.Add(tipcards);
            }

            // step 3 小于飞机，炸 (大于炸弹)
            List<List<int>> sczlist1 = GetFeijisInclude4(cardkeys, cardsDict, cardsStat);
            // After bombs come runs that use three cards of keys holding four or more.
            if (sczlist1.Count > 0)
            {
                for (int i = 0; i < sczlist1.Count; i++)
                {
                    if (sczlist1[i].Count + teleDanzhang == outcardcount && GetCardKey(sczlist1[i][0]) > cardvalue)
                    {

                        // Here the collision test comes before the add. Either order discards the
                        // list on a collision, so the result is the same.
                        List<int> cards3dan1 = new List<int>();
                        danzhanglist = choiceDanzhangForFeiji(cardsDict, cardsStat, cardkeys, sczlist1[i]);
                        if (danzhanglist.Count == teleDanzhang)
                        {
                            bool _break = false;
                            foreach (int _c in sczlist1[i])
                            {

                                if (danzhanglist.IndexOf(_c) != -1)
                                {
                                    _break = true;
                                    break;
                                }
                                cards3dan1.Add(_c);
                            }
                            if (!_break)
                            {
                                foreach (int _c in danzhanglist) cards3dan1.Add(_c);
                                tipslist.Add(cards3dan1);
                            }
                        }

                    }
                }
            }

            return tipslist;
        }

        /// <summary>
        /// 飞机带对子 
        /// 
        /// CardType.ResType.FeijiDui, CardType.WangBomb, CardType.BombCard
        /// </summary>
        public static List<List<int>> GetFeijiDaiDuiTipBySort(Dictionary<int, List<int>> cardsDict, Dictionary<int, int> cardsStat, List<int> cardkeys, int cardvalue, int outcardcount)
        {
            // Same structure as the run-with-singles hints, with outcardcount / 5 triples and two
            // cards per triple chosen by choiceDuiForFeiji. A 10-card target therefore needs two
            // triples and four pair cards.
            List<List<int>> tipslist = new List<List<int>>();
            int teleDanzhang = outcardcount / 5;
            List<int> danzhanglist = new List<int>();

            // step 1.0 飞机出飞机带对子  飞机 == feiji.count
            List<List<int>> sczlist0 = GetFeijisJust3(cardkeys, cardsDict, cardsStat);
            if (sczlist0.Count > 0)
            {
                for (int i = 0; i < sczlist0.Count; i++)
                {
                    if (sczlist0[i].Count + teleDanzhang * 2 == outcardcount && GetCardKey(sczlist0[i][0]) > cardvalue && GetFeijiKeyNum(cardsStat, GetCardKey(sczlist0[i][0]) - 1) != 3)
                    {
                        if (GetFeijiKeyNum(cardsStat, GetCardKey(sczlist0[i][sczlist0[i].Count - 1]) + 1) != 3 || GetCardKey(sczlist0[i][sczlist0[i].Count - 1]) + 1 == CARDKEYE)
                        {
                            List<int> cards3dui2 = new List<int>();
                            danzhanglist = choiceDuiForFeiji(cardsDict, cardsStat, cardkeys, sczlist0[i]);
                            // choiceDuiForFeiji returns only what it could find, so anything short
                            // of two cards per triple drops this run.
                            if (danzhanglist.Count == teleDanzhang * 2)
                            {
                                bool _break = false;
                                foreach (int _c in sczlist0[i])
                                {
                                    cards3dui2.Add(_c);
                                    if (danzhanglist.IndexOf(_c) != -1)
                                    {
                                        _break = true;
                                        break;
                                    }
                                }
                                if (!_break)
                                {
                                    foreach (int _c in danzhanglist) cards3dui2.Add(_c);
                                    tipslist.Add(cards3dui2);
                                }
                            }


                        }
                    }
                }
            }


            // step 1.1 飞机出飞机带对子
            if (sczlist0.Count > 0)
            {
                for (int i = 0; i < sczlist0.Count; i++)
                {
                    if (sczlist0[i].Count + teleDanzhang * 2 == outcardcount && GetCardKey(sczlist0[i][0]) > cardvalue)
                    {
                        if (GetFeijiKeyNum(cardsStat, GetCardKey(sczlist0[i][0]) - 1) == 3 || GetFeijiKeyNum(cardsStat, GetCardKey(sczlist0[i][sczlist0[i].Count - 1]) + 1)  == 3 && GetCardKey(sczlist0[i][sczlist0[i].Count - 1]) + 1 != CARDKEYE)
                        {
                            List<int> cards3dui2 = new List<int>();
                            danzhanglist = choiceDuiForFeiji(cardsDict, cardsStat, cardkeys, sczlist0[i]);
                            if (danzhanglist.Count == teleDanzhang * 2)
                            {
                                bool _break = false;
                                foreach (int _c in sczlist0[i])
                                {
                                    if (danzhanglist.IndexOf(_c) != -1)
                                    {
                                        _break = true;
                                        break;
                                    }
                                    cards3dui2.Add(_c);
                                }
                                if (!_break)
                                {
                                    foreach (int _c in danzhanglist) cards3dui2.Add(_c);
                                    tipslist.Add(cards3dui2);
                                }
                            }
                        }
                    }
                }
            }
            // step 2 炸弹
            List<List<int>> zhatips = GetAllZha(cardkeys, cardsDict, cardsStat, new List<int>());
            foreach (List<int> tipcards in zhatips)
            {
                tipslist.Add(tipcards);
            }

            // step 3 小于飞机，炸（大于炸弹）
            List<List<int>> sczlist1 = GetFeijisInclude4(cardkeys, cardsDict, cardsStat);
            if (sczlist1.Count > 0)
            {
                for (int i = 0; i < sczlist1.Count; i++)
                {
                    if (sczlist1[i].Count + teleDanzhang * 2 == outcardcount && GetCardKey(sczlist1[i][0]) > cardvalue)
                    {
                        List<int> cards3dui2 = new List<int>();
                        danzhanglist = choiceDuiForFeiji(cardsDict, cardsStat, cardkeys, sczlist1[i]);
                        if (danzhanglist.Count == teleDanzhang * 2)
                        {
                            bool _break = false;
                            foreach (int _c in sczlist1[i])
                            {
                                if (danzhanglist.IndexOf(_c) != -1)
                                {
                                    _break = true;
                                    break;
                                }
                                cards3dui2.Add(_c);
                            }
                            if (!_break)
                            {
                                foreach (int _c in danzhanglist) cards3dui2.Add(_c);
                                tipslist.Add(cards3dui2);
                            }
                        }

                    }
                }
            }

            return tipslist;
        }

        /// <summary>
        /// 四代二带单提示 (先拆四代，带最大单)
        /// </summary>
        public static List<List<int>> GetSiDai2danTipBySort(Dictionary<int, List<int>> cardsDict, Dictionary<int, int> cardsStat, List<int> cardkeys, int cardvalue)
        {
            // Six-card hints of a four plus two extras, for each key held exactly four above
            // cardvalue, with the extras chosen by choiceDanzhangForSidai, followed by bombs.
            List<List<int>> tipslist = new List<List<int>>();

            //step 1 拆四代
            List<int> danzhanglist = new List<int>();
            foreach (int key in cardkeys)
            {
                if (cardsStat[key] == 4 && key > cardvalue)
                {
                    danzhanglist = choiceDanzhangForSidai(cardsDict, cardsStat, cardkeys, key);
                    // Fewer than two extras, or an extra of the four's own key, drops this key.
                    if (danzhanglist.Count >= 2 && key != GetCardKey(danzhanglist[0]) && key != GetCardKey(danzhanglist[1]))
                    {
                        List<int> szangdai1 = new List<int>();
                        szangdai1.Add(cardsDict[key][0]);
                        szangdai1.Add(cardsDict[key][1]);
                        szangdai1.Add(cardsDict[key][2]);
                        szangdai1.Add(cardsDict[key][3]);
                        szangdai1.Add(danzhanglist[0]);
                        szangdai1.Add(danzhanglist[1]);
                        tipslist.Add(szangdai1);
                    }

                }
            }

            //step 3 炸弹
            List<List<int>> zhatips = GetAllZha(cardkeys, cardsDict, cardsStat, new List<int>());
            foreach (List<int> tipcards in zhatips)
            {
                tipslist.Add(tipcards);

            }

            return tipslist;
        }

        /// <summary>
        /// 四代二带对提示 (先拆四代，带最大对)
        /// </summary>
        public static List<List<int>> GetSiDai2duiTipBySort(Dictionary<int, List<int>> cardsDict, Dictionary<int, int> cardsStat, List<int> cardkeys, int cardvalue)
        {
            // Eight-card hints of a four plus two pairs. choiceDuiForSidaiOrSidai with isSandai
            // false removes the four and returns up to four cards in pair order.
            List<List<int>> tipslist = new List<List<int>>();

            //step 1 拆四代
            List<int> danzhanglist = new List<int>();
            foreach (int key in cardkeys)
            {
                if (cardsStat[key] == 4 && key > cardvalue)
                {
                    danzhanglist = choiceDuiForSidaiOrSidai(cardsDict, cardsStat, cardkeys, key, false);
                    // Indexes 0 and 2 are the first cards of the two pairs, so both pairs are
                    // checked against the four's key.
                    if (danzhanglist.Count >= 4 && key != GetCardKey(danzhanglist[0]) && key != GetCardKey(danzhanglist[2]))
                    {
                        List<int> szangdai1 = new List<int>();
                        szangdai1.Add(cardsDict[key][0]);
                        szangdai1.Add(cardsDict[key][1]);
                        szangdai1.Add(cardsDict[key][2]);
                        szangdai1.Add(cardsDict[key][3]);
                        szangdai1.Add(danzhanglist[0]);
                        szangdai1.Add(danzhanglist[1]);
                        szangdai1.Add(danzhanglist[2]);
                        szangdai1.Add(danzhanglist[3]);

                        tipslist.Add(szangdai1);
                    }

                }
            }

            //step 3 炸弹
            List<List<int>> zhatips = GetAllZha(cardkeys, cardsDict, cardsStat, new List<int>());
            foreach (List<int> tipcards in zhatips)
            {
                tipslist.Add(tipcards);

            }

            return tipslist;
        }

        /// <summary>
        /// 获取合理顺子的索引表
        /// 
        ///  cardKeys 排序的
        /// </summary>
        /// <param name="hlszkeys">合理顺子的所有键</param>
        /// <returns></returns>
        public static List<List<int>> GetShunziKeyList(List<int> hlszkeys, Dictionary<int, int> cardsStat, out List<bool> zhaStateList)
        {
            // Splits hlszkeys into groups, in list order, of entries that each exceed the previous
            // one by exactly 1, and flags each group containing a key held four or more times. For
            // example, [3,4,5,6,7,9,10,11,12,13] gives [[3..7], [9..13]], and with four 5s the
            // flags are [true, false]. An empty input gives no groups.
            List<List<int>> result = new List<List<int>>();
            zhaStateList = new List<bool>();

            int mineKey = -2;
            List<int> bestShunzi = new List<int>();
            for (int i = 0; i < hlszkeys.Count; i++)
            {
                int value = hlszkeys[i];
                // The i != 0 test means the initial mineKey is never compared. Any break in
                // adjacency closes the current group and starts a new one.
                if (i != 0 && value != mineKey + 1)
                {
                    result.Add(bestShunzi);
                    bestShunzi = new List<int>();
                }
                if (bestShunzi != null)
                {
                    bestShunzi.Add(value);
                    mineKey = value;
                }
                // The last group is closed here, because no later entry will break it.
                if (i == hlszkeys.Count - 1)
                {
                    result.Add(bestShunzi);
                }
            }

            // zhaStateList runs parallel to result: index i flags group i.
            for (int i = 0; i < result.Count; i++)
            {
                zhaStateList.Add(false);
                foreach (int value in result[i])
                {
                    if (cardsStat[value] >= 4)
                    {
                        zhaStateList[i] = true;
                    }
                }

            }


            return result;
        }

        /// <summary>
        /// 获取连队
        /// </summary>
        /// <param name="cardKeys"></param>
        /// <param name="cardsDict"></param>
        /// <param name="ldkeys"></param>
        /// <returns></returns>
        public static List<List<int>> GetLianduis(List<int> cardKeys, Dictionary<int, List<int>> cardsDict, Dictionary<int, int> cardsStat, out List<int> ldkeys)
        {
            // Finds pair runs. It takes keys holding two or more cards, excluding joker keys, then
            // lists every window of three or more consecutive such keys that ends below CARDKEYE.
            // Each run holds the first two cards of each key, and ldkeys gets every key of any run
            // once. For example, pairs of 3, 4, 5 and 6 give runs 3-6, 3-5 and 4-6, with ldkeys
            // [3, 4, 5, 6]. cardKeys must be ascending.
            ldkeys = new List<int>();
            List<int> starkeys = new List<int>();
            List<List<int>> result = new List<List<int>>();
            for (int i = 0; i < cardKeys.Count; i++)
            {
                if (cardsStat[cardKeys[i]] >= 2 && cardKeys[i] != CARDKEYDW && cardKeys[i] != CARDKEYXW)
                {
                    starkeys.Add(cardKeys[i]);
                }
            }

            for (int i = 0; i < starkeys.Count; i++)
            {
                for (int count = starkeys.Count; count >= 3; count--)
                {
                    // Lengths are tried from longest to shortest at each start, and no window is
                    // skipped after a match, so all sub-runs are listed.
                    if (starkeys[i] + count - 1 < CARDKEYE && i + count - 1 < starkeys.Count && starkeys[i + count - 1] == starkeys[i] + count - 1)
                    {
                        List<int> bestShunzi = new List<int>();
                        for (int j = 0; j < count; j++)
                        {

                            // Every starkeys entry holds at least two ids, so indexes 0 and 1
                            // exist for each key in the window.
                            bestShunzi.Add(cardsDict[starkeys[i] + j][0]);
                            bestShunzi.Add(cardsDict[starkeys[i] + j][1]);
                            if (ldkeys.IndexOf(starkeys[i] + j) == -1)
                            {
                                ldkeys.Add(starkeys[i] + j);
                            }
                        }
                        result.Add(bestShunzi);


                    }
                }
            }

            return result;

        }

        /// <summary>
        /// 获取飞机
        /// </summary>
        /// <param name="cardKeys"></param>
        /// <param name="cardsDict"></param>
        /// <param name="fjkeys"></param>
        /// <returns></returns>
        public static List<List<int>> GetFeijis(List<int> cardKeys, Dictionary<int, List<int>> cardsDict, Dictionary<int, int> cardsStat, out List<int> fjkeys)
        {
            // The same search for triple runs: keys holding three or more, windows of two or more
            // consecutive keys below CARDKEYE, the first three cards of each key, and fjkeys
            // collecting the keys.
            fjkeys = new List<int>();
            List<int> starkeys = new List<int>();
            List<List<int>> result = new List<List<int>>();
            for (int i = 0; i < cardKeys.Count; i++)
            {
                if (cardsStat[cardKeys[i]] >= 3)
                {
                    starkeys.Add(cardKeys[i]);
                }
            }

            for (int i = 0; i < starkeys.Count; i++)
            {
                for (int count = starkeys.Count; count >= 2; count--)
                {
                    if (starkeys[i] + count - 1 < CARDKEYE && i + count - 1 < starkeys.Count && starkeys[i + count - 1] == starkeys[i] + count - 1)
                    {
                        List<int> bestShunzi = new List<int>();
                        for (int j = 0; j < count; j++)
                        {

                            bestShunzi.Add(cardsDict[starkeys[i] + j][0]);
                            bestShunzi.Add(cardsDict[starkeys[i] + j][1]);
                            bestShunzi.Add(cardsDict[starkeys[i] + j][2]);
                            if (fjkeys.IndexOf(starkeys[i] + j) == -1)
                            {
                                fjkeys.Add(starkeys[i] + j);
                            }
                        }
                        result.Add(bestShunzi);


                    }
                }
            }

            return result;

        }

        /// <summary>
        /// 检测王炸存在
        /// </summary>
        /// <param name="cardsStat"></param>
        /// <returns></returns>
        public static bool CheckWangFire(Dictionary<int, int> cardsStat)
        {
            // Counts keys above CARDKEYE, which only ids above 51 produce. It returns true when at
            // least two distinct such keys are held; a doubled single joker id counts once.
            int count = 0;
            foreach (int value in cardsStat.Keys)
            {
                if (value > CARDKEYE)
                {
                    count++;
                }
            }

            return count > 1;
        }

        /// <summary>
        /// 炸弹提示
        /// 
        /// CardType.ResType.ShuangShun, CardType.WangBomb, CardType.BombCard
        /// </summary>
        public static List<List<int>> GetAllZha(List<int> cardKeys, Dictionary<int, List<int>> cardsDict, Dictionary<int, int> cardsStat, List<int> upcards)
        {
            // Every call in this file passes an empty upcards, whose score is 1, so every bomb
            // scoring above 1 is kept.
            return GetZhaTipsNew(cardKeys, cardsDict, cardsStat, upcards);
        }

        public static List<List<int>> GetZhaTipsNew(List<int> cardKeys, Dictionary<int, List<int>> cardsDict, Dictionary<int, int> cardsStat, List<int> upcards)
        {
            // Lists bombs from the hand that outscore upcards by GetCardSortValue: single keys of
            // four or more, then the jokers as one set, then runs of adjacent four-or-more keys
            // sorted by score. Runs are maximal and do not share keys, and a key used in a run is
            // not listed alone.
            int numlimit = 4;
			
            List<List<int>> zhatip = new List<List<int>>();
            List<List<int>> lianticketTemp = new List<List<int>>();
            List<int> starkeys = new List<int>();
            List<List<int>> endtmpl = new List<List<int>>();
            List<int> cardvalues = new List<int>();

            Dictionary<int, List<int>> outCardsDict = new Dictionary<int, List<int>>();
            Dictionary<int, int> outCardsStat = new Dictionary<int, int>();
            List<int> outCardKeys = new List<int>();
            // upcards is grouped only to score it; an empty list scores 1.
            GetCardsInfo(upcards, out outCardsDict, out outCardsStat, out outCardKeys);
            int outCardsSortValue = GetCardSortValue(upcards, outCardsStat);
            int cardsSortValue = 0;

            for (int i = 0; i < cardKeys.Count; i++)
            {
                int key = cardKeys[i];
                // Keys of four or more are bomb candidates. Joker keys with fewer than four cards
                // add all their cards to a single joker set instead.
                if (cardsStat[key] >= numlimit)
                {
                    starkeys.Add(key);
                }
                else if (key >= CARDKEYXW)
                {
                    foreach (int ct in cardsDict[key])
                    {
                        cardvalues.Add(ct);
                    }
                }
            }

            // The sort keeps the adjacency test valid whatever order cardKeys arrived in.
            starkeys.Sort();

            //找出四个及以上的炸弹
            int hashkey = -1;
            List<int> stars1 = GameUtils.Clone(starkeys);
            for (int i = 0; i < starkeys.Count; i++)
            {
                for (int count = starkeys.Count; count >= 2; count--)
                {
                    // hashkey holds the top key of the last run taken, so starts inside it are
                    // skipped. Trying the longest length first makes each run maximal. For
                    // example, fours of 5, 6, 7 and 9 give one run 5-7 and leave 9 alone.
                    if (starkeys[i] + count - 1 < CARDKEYE && starkeys[i] > hashkey && i + count - 1 < starkeys.Count && starkeys[i + count - 1] == starkeys[i] + count - 1)
                    {
                        hashkey = starkeys[i + count - 1];
                        List<int> bestShunzi = new List<int>();
                        for (int j = 0; j < count; j++)
                        {
                            List<int> tiplist = new List<int>();
                            foreach (int ct in cardsDict[starkeys[i] + j])
                            {
                                bestShunzi.Add(ct);
                                tiplist.Add(ct);

                            }
                            // stars1 ends with the keys no run used; they become single-key bombs
                            // below.
                            stars1.Remove(starkeys[i] + j);

                        }
                        lianticketTemp.Add(bestShunzi);

                    }
                }

            }

            // Runs are sorted ascending by GetCardSortValue, whose size * 1000 term dominates, so
            // shorter runs come first.
            lianticketTemp.Sort(delegate (List<int> x, List<int> y)
            {
                int xvalue = GetCardSortValue(x, cardsStat);
                int yvalue = GetCardSortValue(y, cardsStat);

                return xvalue - yvalue;
            });

            // Each leftover key becomes one bomb holding all its cards. Six 9s, for example, are
            // offered as one 6-card bomb, not split.
            foreach (int item in stars1)
            {
                List<int> zhatmp = new List<int>();
                foreach (int ct in cardsDict[item])
                {
                    zhatmp.Add(ct);
                }
                zhatip.Add(zhatmp);
            }

            //添加单个炸弹
            AddBombToEndTmpl(zhatip);

            //添加王
            cardsSortValue = GetCardSortValue(cardvalues, cardsStat);
            // A joker set of one card scores 1 and an empty one also 1, so neither beats an empty
            // upcards. Two jokers score 5000.
            if (outCardsSortValue < cardsSortValue)
            {
                endtmpl.Add(cardvalues);
            }

            AddBombToEndTmpl(lianticketTemp);

            return endtmpl;

            // Local function that writes the shared cardsSortValue and keeps each bomb scoring
            // above upcards, in input order.
            void AddBombToEndTmpl(List<List<int>> bombList)
            {

                foreach (List<int> bomb in bombList)
                {
                    cardsSortValue = GetCardSortValue(bomb, cardsStat);
                    if (outCardsSortValue < cardsSortValue)
                    {
                        endtmpl.Add(bomb);
                    }

                }
            }
        }


        /// <summary>
        /// 检查牌中的炸弹 相同的牌连续4张的情况
        /// CardType.WangBomb, CardType.BombCard
        /// </summary>
        /// <param name="cardKeys"></param>
        /// <returns></returns>
        public static List<List<int>> CheckBomb(List<int> cardKeys)
        {
            // Takes card ids despite the parameter name, groups them with GetCardsInfo, and
            // returns the bombs of four or more per key. Runs of adjacent such keys come first,
            // then the remaining keys alone. Joker sets below four per key are not included. Each
            // list is sorted by id, descending.
            int numlimit = 4;
            List<List<int>> zhatip = new List<List<int>>();

            Dictionary<int, List<int>> cardsDict = new Dictionary<int, List<int>>();
            Dictionary<int, int> cardsStat = new Dictionary<int, int>();
            List<int> cardkeys = new List<int>();
            GetCardsInfo(cardKeys, out cardsDict, out cardsStat, out cardkeys);

            List<int> starkeys = new List<int>();


            for (int i = 0; i < cardkeys.Count; i++)
            {
                int key = cardkeys[i];
                if (cardsStat[key] >= numlimit)
                {
                    starkeys.Add(key);
                }
            }

            // GetCardsInfo leaves keys in first-seen order, so sorting is required before the
            // adjacency test.
            starkeys.Sort();
            List<int> stars1 = GameUtils.Clone(starkeys);

            for (int i = 0; i < starkeys.Count; i++)
            {
                for (int count = starkeys.Count; count >= 2; count--)
                {
                    // On a match the index jumps past the run and the length loop stops, so runs
                    // are maximal and disjoint. Fours of 5, 6, 7 and 9 give one run 5-7 and a lone
                    // 9.
                    if (starkeys[i] + count - 1 < CARDKEYE && i + count - 1 < starkeys.Count && starkeys[i + count - 1] == starkeys[i] + count - 1)
                    {
                        List<int> bestShunzi = new List<int>();
                        for (int j = 0; j < count; j++)
                        {

                            foreach (int ct in cardsDict[starkeys[i] + j])
                            {
                                bestShunzi.Add(ct);
                            }
                            stars1.Remove(starkeys[i] + j);

                        }
                        bestShunzi.Sort((int a, int b) =>
                        {
                            // Ids with id % 13 == 0 map to CARDKEYA. Lifting them by 100 before a
                            // descending compare puts those cards first, with the rest in
                            // descending id order.
                            if (a % 13 == 0) a += 100;
                            if (b % 13 == 0) b += 100;
                            return b-a;
                        });
                        zhatip.Add(bestShunzi);
                        i = i + count - 1;
                        break;
                    }
                }
            }

            foreach (int item in stars1)
            {
                List<int> zhatmp = new List<int>();
                foreach (int ct in cardsDict[item])
                {
                    zhatmp.Add(ct);
                }
                zhatmp.Sort((int a, int b) =>
                {
                    // Single-key bombs are sorted by id, descending, with no adjustment.
                    return b.CompareTo(a);
                });
                zhatip.Add(zhatmp);
            }

            return zhatip;
        }


        #region 辅助方法
        /// <summary>
        /// 三代一 单张提示
        /// </summary>
        /// <param name="_cardsDict"></param>
        /// <param name="_cardsStat"></param>
        /// <param name="_cardkeys">升序整理过的</param>
        /// <param name="_exceptCard"></param>
        /// <returns></returns>
        public static List<int> choiceDanzhangForSandai(Dictionary<int, List<int>> _cardsDict, Dictionary<int, int> _cardsStat, List<int> _cardkeys, int _exceptCard)
        {

            // Picks one kicker for a triple of _exceptCard. It removes three cards of that key
            // from cloned groupings, rebuilds the straight, pair-run and triple-run shapes on what
            // is left, and returns the first card found, in the same step order as
            // GetDanTipBySort. It returns an empty list if nothing is usable.
            List<int> tipsCards = new List<int>();

            Dictionary<int, List<int>> tmpcardsDict = GameUtils.Clone(_cardsDict);
            Dictionary<int, int> tmpcardsStat = GameUtils.Clone(_cardsStat);
            List<int> tmpcardkeys = GameUtils.Clone(_cardkeys);


            // Fewer than three cards of the key means there is no triple to remove, so no kicker.
            if (tmpcardsStat[_exceptCard] < 3) return tipsCards;

            tmpcardsStat[_exceptCard] -= 3;
            // A key emptied by the removal leaves the copied key list, so the shape searches never
            // look it up. Otherwise the first three ids are dropped, matching the three the
            // callers put into the triple.
            if (tmpcardsStat[_exceptCard] == 0)
            {
                tmpcardsDict.Remove(_exceptCard);
                tmpcardkeys.Remove(_exceptCard);
            }
            else
            {
                tmpcardsDict[_exceptCard].RemoveRange(0, 3);
            }

            //顺子
            List<int> oldhlszkeys = new List<int>();
            List<List<int>> oldszcards;
            List<List<int>> oldhlszTemp = GetHeliShunziKeys(tmpcardkeys, tmpcardsDict, out oldszcards, out oldhlszkeys, 0);
            List<bool> oldzhastatelist = new List<bool>();
            List<List<int>> oldhlszkeyszlist = GetShunziKeyList(oldhlszkeys, tmpcardsStat, out oldzhastatelist);// 合理顺子icket集合

            List<int> ldkeys = new List<int>();
            GetLianduis(tmpcardkeys, tmpcardsDict, tmpcardsStat, out ldkeys);
            List<int> fjkeys = new List<int>();
            GetFeijis(tmpcardkeys, tmpcardsDict, tmpcardsStat, out fjkeys);


            bool wangfire = CheckWangFire(tmpcardsStat);

            //step 1 找一张牌单出
            foreach (int key in tmpcardkeys)
            {
                // Shapes are recomputed without the triple, so a key that formed a straight only
                // together with the triple's key can now be used alone.
                if (key != _exceptCard && key != CARDKEYXW && key != CARDKEYDW && tmpcardsStat[key] == 1
                    && oldhlszkeys.IndexOf(key) == -1)
                {
                    tipsCards.Add(tmpcardsDict[key][0]);

                    return tipsCards;
                }
            }
            if (!wangfire)
            {
                // With one joker key held, that joker id is the kicker. With both held, no joker
                // is offered here.
                if (tmpcardkeys.IndexOf(CARDKEYXW) != -1)
                {
                    tipsCards.Add(CARDKEYXW);
                    return tipsCards;
                }
                else if (tmpcardkeys.IndexOf(CARDKEYDW) != -1)
                {
                    tipsCards.Add(CARDKEYDW);
                    return tipsCards;
                }
            }

            //step 2 找一对
            foreach (int key in tmpcardkeys)
            {
                // Step 2 uses one card of a free pair, i.e. one outside pair runs and preferred
                // straights.
                if (key != _exceptCard && tmpcardsStat[key] == 2
                    && ldkeys.IndexOf(key) == -1
                    && oldhlszkeys.IndexOf(key) == -1)
                {
                    tipsCards.Add(tmpcardsDict[key][0]);
                    return tipsCards;
                }
            }


            //step 3 3>= 单出顺子 keyzhalist, zhastatelist;
            for (int number0 = 0; number0 < 3; number0++)
            {
                // Then straight groups with a key of four or more, keys held once before twice and
                // three times.
                for (int i = 0; i < oldhlszkeyszlist.Count; i++)
                {
                    foreach (int value in oldhlszkeyszlist[i])
                    {
                        if (value != _exceptCard && tmpcardsStat[value] == number0 + 1 && oldzhastatelist[i])
                        {
                            tipsCards.Add(tmpcardsDict[value][0]);
                            return tipsCards;
                        }
                    }
                }
            }

            //step 4 3
            foreach (int key in tmpcardkeys)
            {
                // A lone triple gives one card before any other straight group is touched.
                if (key != _exceptCard && tmpcardsStat[key] == 3
                    && ldkeys.IndexOf(key) == -1
                    && fjkeys.IndexOf(key) == -1
                    && oldhlszkeys.IndexOf(key) == -1)
                {
                    tipsCards.Add(tmpcardsDict[key][0]);
                    return tipsCards;
                }
            }

            // step 4.5 打顺子
            for (int i = 0; i < oldhlszkeyszlist.Count; i++)
            {
                // Other straight groups give up keys held twice, then three times, then once.
                foreach (int value in oldhlszkeyszlist[i])
                {
                    if (value != _exceptCard && tmpcardsStat[value] == 2 && !oldzhastatelist[i])
                    {
                        tipsCards.Add(tmpcardsDict[value][0]);

                        return tipsCards;
                    }
                }
            }
            for (int i = 0; i < oldhlszkeyszlist.Count; i++)
            {
                foreach (int value in oldhlszkeyszlist[i])
                {
                    if (value != _exceptCard && tmpcardsStat[value] == 3 && !oldzhastatelist[i])
                    {
                        tipsCards.Add(tmpcardsDict[value][0]);

                        return tipsCards;
                    }
                }
            }
            for (int i = 0; i < oldhlszkeyszlist.Count; i++)
            {
                foreach (int value in oldhlszkeyszlist[i])
                {
                    if (value != _exceptCard && tmpcardsStat[value] == 1 && !oldzhastatelist[i])
                    {
                        tipsCards.Add(tmpcardsDict[value][0]);

                        return tipsCards;
                    }
                }
            }


            //step 4.6 连对拆单张 和3带1
            foreach (int key in ldkeys)
            {
                // Pair runs and then triple runs, as in GetDanTipBySort step 4.6.
                if (key != _exceptCard && tmpcardsStat[key] == 2)
                {
                    tipsCards.Add(tmpcardsDict[key][0]);
                    return tipsCards;
                }
            }
            foreach (int key in ldkeys)
            {
                if (key != _exceptCard && tmpcardsStat[key] == 3)
                {
                    tipsCards.Add(tmpcardsDict[key][0]);

                    return tipsCards;
                }
            }
            foreach (int key in tmpcardkeys)
            {
                if (key != _exceptCard && tmpcardsStat[key] == 3 && fjkeys.IndexOf(key) != -1)
                {
                    tipsCards.Add(tmpcardsDict[key][0]);

                    return tipsCards;
                }
            }

            // Nothing usable is left; the empty list makes the caller skip this triple.
            return tipsCards;

        }

        /// <summary>
        /// 根据牌值返回它的Key值
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public static int GetCardKey(int key)
        {
            // Maps a card id to its key. Ids above 51 stay as they are; others take id % 13 + 1,
            // and keys 1 and 2 become 14 and 15. For example, id 12 gives 13, id 13 gives 14
            // (CARDKEYA), id 14 gives 15 (CARDKEYE) and id 52 stays 52. Every grouping in this
            // file uses the same rule.
            int tmpkey = 0;
            if (key > 51)
                tmpkey = key;
            else
                tmpkey = key % 13 + 1;

            if (tmpkey < 3)
                tmpkey = tmpkey + 13;
            return tmpkey;
        }

        /// <summary>
        /// 三带二 对子牌提示
        ///  除了需拆3牌外再加一个对子的最优牌（是否存在，连对乱牌多少等等）
        /// </summary>
        /// <param name="_cardsDict"></param>
        /// <param name="_cardsStat"></param>
        /// <param name="_cardkeys">升序整理</param>
        /// <param name="_exceptCard">拆该牌</param>
        /// <returns></returns>
        public static List<int> choiceDuiForSandai(Dictionary<int, List<int>> _cardsDict, Dictionary<int, int> _cardsStat, List<int> _cardkeys, int _exceptCard)
        {
            // Picks two cards of one key as the pair for a triple of _exceptCard, after removing
            // three of that key. Keys are tried in this order, each giving its first two cards: a
            // free pair outside pair runs and straights; pairs, then triples, in straight groups
            // with a key of four or more; a lone triple; triples, then pairs, in the other
            // straight groups; pair-run pairs; pair-run triples; triple-run triples. Fewer than
            // two cards come back when nothing fits.
            int teledui = 2;
            List<int> tipsCards = new List<int>();

            Dictionary<int, List<int>> tmpcardsDict = GameUtils.Clone(_cardsDict);
            Dictionary<int, int> tmpcardsStat = GameUtils.Clone(_cardsStat);
            List<int> tmpcardkeys = GameUtils.Clone(_cardkeys);


            if (tmpcardsStat[_exceptCard] < 3) return tipsCards;

            tmpcardsStat[_exceptCard] -= 3;
            if (tmpcardsStat[_exceptCard] == 0)
            {
                tmpcardsDict.Remove(_exceptCard);
                tmpcardkeys.Remove(_exceptCard);
            }
            else
            {
                tmpcardsDict[_exceptCard].RemoveRange(0, 3);
            }

            //顺子
            List<int> oldhlszkeys = new List<int>();
            List<List<int>> oldszcards;
            List<List<int>> oldhlszTemp = GetHeliShunziKeys(tmpcardkeys, tmpcardsDict, out oldszcards, out oldhlszkeys, 0);
            List<bool> oldzhastatelist = new List<bool>();
            List<List<int>> oldhlszkeyszlist = GetShunziKeyList(oldhlszkeys, tmpcardsStat, out oldzhastatelist);// 合理顺子icket集合

            List<int> ldkeys = new List<int>();
            GetLianduis(tmpcardkeys, tmpcardsDict, tmpcardsStat, out ldkeys);
            List<int> fjkeys = new List<int>();
            GetFeijis(tmpcardkeys, tmpcardsDict, tmpcardsStat, out fjkeys);





            //step 2 找一对
            foreach (int key in tmpcardkeys)
            {
                // Keys are ascending, so the lowest free pair is taken.
                if (_exceptCard != key && tmpcardsStat[key] == 2
                    && ldkeys.IndexOf(key) == -1
                    && oldhlszkeys.IndexOf(key) == -1)
                {
                    // AddIntNumToList skips an id already chosen.
                    AddIntNumToList(tipsCards, tmpcardsDict[key][0]);
                    AddIntNumToList(tipsCards, tmpcardsDict[key][1]);
                    break;
                }
            }


            //step 3 3>= 单出顺子 keyzhalist, zhastatelist;
            if (tipsCards.Count < teledui)
            {
                for (int i = 0; i < oldhlszkeyszlist.Count; i++)
                {
                    foreach (int value in oldhlszkeyszlist[i])
                    {
                        // The count test at each value stops adding once the pair is complete. The
                        // outer loop keeps running, but each inner loop exits at once.
                        if (tipsCards.Count == teledui)
                        {
                            break;
                        }
                        if (_exceptCard != value && tmpcardsStat[value] == 2 && oldzhastatelist[i])
                        {
                            AddIntNumToList(tipsCards, tmpcardsDict[value][0]);
                            AddIntNumToList(tipsCards, tmpcardsDict[value][1]);
                        }
                    }
                }
            }

            if (tipsCards.Count < teledui)
            {
                for (int i = 0; i < oldhlszkeyszlist.Count; i++)
                {
                    foreach (int value in oldhlszkeyszlist[i])
                    {
                        if (tipsCards.Count == teledui)
                        {
                            break;
                        }
                        if (_exceptCard != value && tmpcardsStat[value] == 3 && oldzhastatelist[i])
                        {
                            AddIntNumToList(tipsCards, tmpcardsDict[value][0]);
                            AddIntNumToList(tipsCards, tmpcardsDict[value][1]);
                        }
                    }
                }
            }


            //step 4 3
            if (tipsCards.Count < teledui)
            {
                // A lone triple gives two of its cards and leaves one behind.
                foreach (int key in tmpcardkeys)
                {
                    if (_exceptCard != key && tmpcardsStat[key] == 3
                        && ldkeys.IndexOf(key) == -1
                        && fjkeys.IndexOf(key) == -1
                        && oldhlszkeys.IndexOf(key) == -1)
                    {
                        AddIntNumToList(tipsCards, tmpcardsDict[key][0]);
                        AddIntNumToList(tipsCards, tmpcardsDict[key][1]);
                        break;
                    }
                    if (tipsCards.Count == teledui)
                    {
                        break;
                    }
                }
            }

            // step 4.5 打顺子
            if (tipsCards.Count < teledui)
            {
                for (int i = 0; i < oldhlszkeyszlist.Count; i++)
                {
                    foreach (int value in oldhlszkeyszlist[i])
                    {
                        if (tipsCards.Count == teledui)
                        {
                            break;
                        }
                        if (tmpcardsStat[value] == 3 && !oldzhastatelist[i])
                        {
                            AddIntNumToList(tipsCards, tmpcardsDict[value][0]);
                            AddIntNumToList(tipsCards, tmpcardsDict[value][1]);
                        }
                    }
                }
            }
            if (tipsCards.Count < teledui)
            {
                for (int i = 0; i < oldhlszkeyszlist.Count; i++)
                {
                    foreach (int value in oldhlszkeyszlist[i])
                    {
                        if (tipsCards.Count == teledui)
                        {
                            break;
                        }
                        if (tmpcardsStat[value] == 2 && !oldzhastatelist[i])
                        {
                            AddIntNumToList(tipsCards, tmpcardsDict[value][0]);
                            AddIntNumToList(tipsCards, tmpcardsDict[value][1]);
                        }
                    }
                }
            }


            //step 4.6 连对拆单张 和3带1
            if (tipsCards.Count < teledui)
            {
                // Pair runs are split only when no free or straight source worked.
                foreach (int key in ldkeys)
                {
                    if (_exceptCard != key && tmpcardsStat[key] == 2)
                    {
                        AddIntNumToList(tipsCards, tmpcardsDict[key][0]);
                        AddIntNumToList(tipsCards, tmpcardsDict[key][1]);
                        break;
                    }
                    if (tipsCards.Count == teledui)
                    {
                        break;
                    }
                }
            }
            if (tipsCards.Count < teledui)
            {
                foreach (int key in ldkeys)
                {
                    if (_exceptCard != key && tmpcardsStat[key] == 3)
                    {
                        AddIntNumToList(tipsCards, tmpcardsDict[key][0]);
                        AddIntNumToList(tipsCards, tmpcardsDict[key][1]);
                        break;
                    }
                    if (tipsCards.Count == teledui)
                    {
                        break;
                    }
                }
            }
            if (tipsCards.Count < teledui && fjkeys.Count > 0)
            {
                foreach (int key in fjkeys)
                {
                    if (_exceptCard != key && tmpcardsStat[key] == 3)
                    {
                        AddIntNumToList(tipsCards, tmpcardsDict[key][0]);
                        AddIntNumToList(tipsCards, tmpcardsDict[key][1]);
                        break;
                    }
                    if (tipsCards.Count == teledui)
                    {
                        break;
                    }
                }
            }

            return tipsCards;

        }

        /// <summary>
        /// 获取连队
        /// </summary>
        /// <param name="cardKeys"></param>
        /// <param name="cardsDict"></param>
        /// <param name="cardsStat"></param>
        /// <returns></returns>
        public static List<List<int>> GetLianduisJust2(List<int> cardKeys, Dictionary<int, List<int>> cardsDict, Dictionary<int, int> cardsStat)
        {
            // Pair runs built only from keys held exactly twice, excluding joker keys. Every
            // window of three or more consecutive keys below CARDKEYE is listed, so sub-runs
            // appear too.
            List<int> starkeys = new List<int>();
            List<List<int>> result = new List<List<int>>();
            for (int i = 0; i < cardKeys.Count; i++)
            {
                if (cardsStat[cardKeys[i]] == 2 && cardKeys[i] != CARDKEYDW && cardKeys[i] != CARDKEYXW)
                {
                    starkeys.Add(cardKeys[i]);
                }
            }

            for (int i = 0; i < starkeys.Count; i++)
            {
                for (int count = starkeys.Count; count >= 3; count--)
                {
                    if (starkeys[i] + count - 1 < CARDKEYE && i + count - 1 < starkeys.Count && starkeys[i + count - 1] == starkeys[i] + count - 1)
                    {
                        List<int> bestShunzi = new List<int>();
                        for (int j = 0; j < count; j++)
                        {

                            bestShunzi.Add(cardsDict[starkeys[i] + j][0]);
                            bestShunzi.Add(cardsDict[starkeys[i] + j][1]);

                        }
                        result.Add(bestShunzi);


                    }
                }
            }

            return result;

        }

        /// <summary>
        /// 获取连队
        /// </summary>
        /// <param name="cardKeys"></param>
        /// <param name="cardsDict"></param>
        /// <param name="cardsStat"></param>
        /// <returns></returns>
        public static List<List<int>> GetLianduisInclude3(List<int> cardKeys, Dictionary<int, List<int>> cardsDict, Dictionary<int, int> cardsStat)
        {
            // Pair runs over keys held two or three times, kept only when some key in the window
            // has exactly three cards, meaning the run would split a triple. Two cards are taken
            // per key.
            List<int> starkeys = new List<int>();
            List<List<int>> result = new List<List<int>>();
            for (int i = 0; i < cardKeys.Count; i++)
            {
                if (cardsStat[cardKeys[i]] == 2 || cardsStat[cardKeys[i]] == 3)
                {
                    if (cardKeys[i] != CARDKEYDW && cardKeys[i] != CARDKEYXW)
                    {
                        starkeys.Add(cardKeys[i]);
                    }
                }
            }

            for (int i = 0; i < starkeys.Count; i++)
            {
                for (int count = starkeys.Count; count >= 3; count--)
                {
                    if (starkeys[i] + count - 1 < CARDKEYE && i + count - 1 < starkeys.Count && starkeys[i + count - 1] == starkeys[i] + count - 1)
                    {
                        List<int> bestShunzi = new List<int>();
                        bool has3 = false;
                        for (int j = 0; j < count; j++)
                        {
                            bestShunzi.Add(cardsDict[starkeys[i] + j][0]);
                            bestShunzi.Add(cardsDict[starkeys[i] + j][1]);
                            if (cardsDict[starkeys[i] + j].Count == 3)
                                has3 = true;
                        }

                        // Windows made only of pairs are left to GetLianduisJust2, so the two
                        // lists do not overlap.
                        if (has3) result.Add(bestShunzi);


                    }
                }
            }

            return result;

        }

        /// <summary>
        /// 获取连队
        /// </summary>
        /// <param name="cardKeys"></param>
        /// <param name="cardsDict"></param>
        /// <param name="cardsStat"></param>
        /// <returns></returns>
        public static List<List<int>> GetLianduisInclude4(List<int> cardKeys, Dictionary<int, List<int>> cardsDict, Dictionary<int, int> cardsStat)
        {
            // Pair runs over keys held two or more times, kept only when some key has four or
            // more, i.e. when the run would break a bomb.
            List<int> starkeys = new List<int>();
            List<List<int>> result = new List<List<int>>();
            for (int i = 0; i < cardKeys.Count; i++)
            {
                if (cardsStat[cardKeys[i]] >= 2)
                {
                    if (cardKeys[i] != CARDKEYDW && cardKeys[i] != CARDKEYXW)
                    {
                        starkeys.Add(cardKeys[i]);
                    }
                }
            }

            for (int i = 0; i < starkeys.Count; i++)
            {
                for (int count = starkeys.Count; count >= 3; count--)
                {
                    if (starkeys[i] + count - 1 < CARDKEYE && i + count - 1 < starkeys.Count && starkeys[i + count - 1] == starkeys[i] + count - 1)
                    {
                        List<int> bestShunzi = new List<int>();
                        bool has3 = false;
                        for (int j = 0; j < count; j++)
                        {

                            bestShunzi.Add(cardsDict[starkeys[i] + j][0]);
                            bestShunzi.Add(cardsDict[starkeys[i] + j][1]);
                            if (cardsDict[starkeys[i] + j].Count >= 4)
                                has3 = true;
                        }

                        if (has3) result.Add(bestShunzi);


                    }
                }
            }

            return result;

        }

        /// <summary>
        /// 获取飞机
        /// </summary>
        /// <param name="cardKeys"></param>
        /// <param name="cardsDict"></param>
        /// <param name="cardsStat"></param>
        /// <returns></returns>
        public static List<List<int>> GetFeijisJust3(List<int> cardKeys, Dictionary<int, List<int>> cardsDict, Dictionary<int, int> cardsStat)
        {
            // Triple runs over keys held exactly three: windows of two or more keys below
            // CARDKEYE, three cards per key.
            List<int> starkeys = new List<int>();
            List<List<int>> result = new List<List<int>>();
            for (int i = 0; i < cardKeys.Count; i++)
            {
                if (cardsStat[cardKeys[i]] == 3)
                {
                    starkeys.Add(cardKeys[i]);
                }
            }

            for (int i = 0; i < starkeys.Count; i++)
            {
                for (int count = starkeys.Count; count >= 2; count--)
                {
                    if (starkeys[i] + count - 1 < CARDKEYE && i + count - 1 < starkeys.Count && starkeys[i + count - 1] == starkeys[i] + count - 1)
                    {
                        List<int> bestShunzi = new List<int>();
                        for (int j = 0; j < count; j++)
                        {

                            bestShunzi.Add(cardsDict[starkeys[i] + j][0]);
                            bestShunzi.Add(cardsDict[starkeys[i] + j][1]);
                            bestShunzi.Add(cardsDict[starkeys[i] + j][2]);
                        }
                        result.Add(bestShunzi);


                    }
                }
            }

            return result;

        }

        /// <summary>
        /// 根据Key值查找value值
        /// </summary>
        /// <param name="cardsStat"></param>
        /// <param name="key"></param>
        /// <returns></returns>
        private static int GetFeijiKeyNum(Dictionary<int, int> cardsStat, int key)
        {
            // Returns a key's count, or 0 when absent. It is used to look at keys next to a run,
            // which may not be in the hand.
            int count = 0;
            if (cardsStat.ContainsKey(key))
            {
                count = cardsStat[key];
            }

            return count;
        }
        /// <summary>
        /// 获取飞机
        /// </summary>
        /// <param name="cardKeys"></param>
        /// <param name="cardsDict"></param>
        /// <param name="cardsStat"></param>
        /// <returns></returns>
        public static List<List<int>> GetFeijisInclude4(List<int> cardKeys, Dictionary<int, List<int>> cardsDict, Dictionary<int, int> cardsStat)
        {
            // Triple runs over keys held three or more, kept only when some key has four or more;
            // three cards per key.
            List<int> starkeys = new List<int>();
            List<List<int>> result = new List<List<int>>();
            for (int i = 0; i < cardKeys.Count; i++)
            {
                if (cardsStat[cardKeys[i]] >= 3)
                {
                    starkeys.Add(cardKeys[i]);
                }
            }

            for (int i = 0; i < starkeys.Count; i++)
            {
                for (int count = starkeys.Count; count >= 2; count--)
                {
                    if (starkeys[i] + count - 1 < CARDKEYE && i + count - 1 < starkeys.Count && starkeys[i + count - 1] == starkeys[i] + count - 1)
                    {
                        List<int> bestShunzi = new List<int>();
                        bool has4 = false;
                        for (int j = 0; j < count; j++)
                        {

                            bestShunzi.Add(cardsDict[starkeys[i] + j][0]);
                            bestShunzi.Add(cardsDict[starkeys[i] + j][1]);
                            bestShunzi.Add(cardsDict[starkeys[i] + j][2]);
                            if (cardsDict[starkeys[i] + j].Count >= 4)
                                has4 = true;
                        }

                        if (has4) result.Add(bestShunzi);

                    }
                }
            }

            return result;
        }

        /// <summary>
        /// 飞机带单 单张提示
        /// </summary>
        /// <param name="_cardsDict"></param>
        /// <param name="_cardsStat"></param>
        /// <param name="_cardkeys">升序整理</param>
        /// <param name="feijiCards"></param>
        /// <returns></returns>
        public static List<int> choiceDanzhangForFeiji(Dictionary<int, List<int>> _cardsDict, Dictionary<int, int> _cardsStat, List<int> _cardkeys, List<int> feijiCards)
        {
            // Chooses one single per triple of the run given by feijiCards, after removing three
            // cards of each run key from cloned groupings. Singles outside straights are gathered,
            // plus one joker when only one joker key is held. If there are enough, the lowest are
            // returned. Otherwise all are kept and the rest is filled by splitting, in turn,
            // pairs, straight groups, lone triples, pair runs and triple runs. Run keys are never
            // used.
            List<int> tipsCards = new List<int>();


            List<int> findCards = new List<int>();

            Dictionary<int, List<int>> tmpcardsDict = GameUtils.Clone(_cardsDict);
            Dictionary<int, int> tmpcardsStat = GameUtils.Clone(_cardsStat);
            List<int> tmpcardkeys = GameUtils.Clone(_cardkeys);


            List<int> feijiKeys = new List<int>();
            // Duplicate keys collapse here, so the 6-card run 333 444 yields feijiKeys [3, 4] and
            // needs two singles.
            foreach (int c in feijiCards)
            {
                int key = GetCardKey(c);
                if (feijiKeys.IndexOf(key) == -1)
                    feijiKeys.Add(key);

            }
            foreach (int _key in feijiKeys)
            {
                // A run key with fewer than three cards cannot be the given run, so no singles are
                // returned.
                if (tmpcardsStat[_key] < 3) return tipsCards;
                tmpcardsStat[_key] -= 3;
                if (tmpcardsStat[_key] == 0)
                {
                    tmpcardsDict.Remove(_key);
                    tmpcardkeys.Remove(_key);
                }
                else
                {
                    tmpcardsDict[_key].RemoveRange(0, 3);
                }
            }

            int dancount = feijiKeys.Count;

            //顺子
            List<int> oldhlszkeys = new List<int>();
            List<List<int>> oldszcards;
            List<List<int>> oldhlszTemp = GetHeliShunziKeys(tmpcardkeys, tmpcardsDict, out oldszcards, out oldhlszkeys, 0);
            List<bool> oldzhastatelist = new List<bool>();
            List<List<int>> oldhlszkeyszlist = GetShunziKeyList(oldhlszkeys, tmpcardsStat, out oldzhastatelist);// 合理顺子icket集合

            List<int> ldkeys = new List<int>();
            GetLianduis(tmpcardkeys, tmpcardsDict, tmpcardsStat, out ldkeys);
            List<int> fjkeys = new List<int>();
            GetFeijis(tmpcardkeys, tmpcardsDict, tmpcardsStat, out fjkeys);

            bool wangfire = CheckWangFire(_cardsStat);

            //step 1 单
            foreach (int key in tmpcardkeys)
            {
                // Every free single is collected, not just the first, so the lowest ones can be
                // taken at the end.
                if (feijiKeys.IndexOf(key) == -1)
                    if (key != CARDKEYXW && key != CARDKEYDW && tmpcardsStat[key] == 1 && oldhlszkeys.IndexOf(key) == -1)
                    {
                        AddIntNumToList(findCards, tmpcardsDict[key][0]);

                    }
            }
            if (!wangfire)
            {
                if (tmpcardkeys.IndexOf(CARDKEYXW) != -1)
                {
                    AddIntNumToList(findCards, CARDKEYXW);

                }
                else if (tmpcardkeys.IndexOf(CARDKEYDW) != -1)
                {
                    AddIntNumToList(findCards, CARDKEYDW);

                }
            }

            // 个数不够剩余的牌换种搭配
            if (findCards.Count < dancount)
			{
				// Too few free singles: all of them are used, and teldancount counts how many are
				// still missing.
				for(int i = 0; i < findCards.Count; i++)
				{
					tipsCards.Add(findCards[i]);
				}
			
                int teldancount = dancount - findCards.Count;
                if (teldancount > 0)
                {
                    foreach (int key in tmpcardkeys)
                    {
                        // Pairs outside pair runs and straights give two cards while at least two
                        // are missing, else one. With three singles needed and one free, a pair
                        // supplies the other two.
                        if (feijiKeys.IndexOf(key) == -1 && tmpcardsStat[key] == 2 && ldkeys.IndexOf(key) == -1 && oldhlszkeys.IndexOf(key) == -1)
                        {
                            if (teldancount == 0)
                            {
                                break;
                            }

                            if (teldancount == 1)
                            {
                                AddIntNumToList(tipsCards, tmpcardsDict[key][0]);
                                teldancount--;
                            }
                            else if (teldancount >= 2)
                            {
                                AddIntNumToList(tipsCards, tmpcardsDict[key][0]);
                                AddIntNumToList(tipsCards, tmpcardsDict[key][1]);
                                teldancount -= 2;
                            }
                        }
                    }

                    if (teldancount > 0)
                    {
                        
						for (int i = 0; i < oldhlszkeyszlist.Count; i++)
						{
                            foreach (int value in oldhlszkeyszlist[i])
                            {
                                // Straight groups with a key of four or more give keys held once;
                                // the next blocks take keys held twice and three times, never more
                                // cards than are missing.
                                if (feijiKeys.IndexOf(value) == -1 && teldancount > 0 && tmpcardsStat[value] == 1 && oldzhastatelist[i])
                                {
                                    
                                    AddIntNumToList(tipsCards, tmpcardsDict[value][0]);

                                    teldancount--;
                                   

                                }
                            }
						}

                    }

                    if (teldancount > 0)
					{
                        for (int i = 0; i < oldhlszkeyszlist.Count; i++)
                        {
                            foreach (int value in oldhlszkeyszlist[i])
                            {
                                if (feijiKeys.IndexOf(value) == -1 && tmpcardsStat[value] == 2 && oldzhastatelist[i])
                                {
                                    if (teldancount == 0)
                                    {
                                        break;
                                    }

                                    if (teldancount == 1)
                                    {
                                        
                                        AddIntNumToList(tipsCards, tmpcardsDict[value][0]);

                                        teldancount--;
                                    }
                                    else if (teldancount >= 2)
                                    {
                                       
                                        AddIntNumToList(tipsCards, tmpcardsDict[value][0]);
                                        AddIntNumToList(tipsCards, tmpcardsDict[value][1]);

                                        teldancount -= 2;
                                    }
                                }
                            }
                        }
                    }

                    if (teldancount > 0)
					{
                        for (int i = 0; i < oldhlszkeyszlist.Count; i++)
                        {
                            foreach (int value in oldhlszkeyszlist[i])
                            {
                                if (feijiKeys.IndexOf(value) == -1 && tmpcardsStat[value] == 3 && oldzhastatelist[i])
                                {
                                    if (teldancount == 0)
                                    {
                                        break;
                                    }

                                    if (teldancount == 1)
                                    {
                                       
                                        AddIntNumToList(tipsCards, tmpcardsDict[value][0]);

                                        teldancount--;
                                    }
                                    else if (teldancount == 2)
                                    {
                                       
                                        AddIntNumToList(tipsCards, tmpcardsDict[value][0]);
                                        AddIntNumToList(tipsCards, tmpcardsDict[value][1]);

                                        teldancount -= 2;
                                    }
                                    else if (teldancount >= 3)
                                    {
                                        AddIntNumToList(tipsCards, tmpcardsDict[value][0]);
                                        AddIntNumToList(tipsCards, tmpcardsDict[value][1]);
                                        AddIntNumToList(tipsCards, tmpcardsDict[value][2]);

                                        teldancount -= 3;
                                    }
                                }
                            }
                        }

                    }
                    // Lone triples give one, two or three cards, depending on how many are still
                    // missing.
                    if (teldancount > 0)
                    {
                        foreach (int key in tmpcardkeys)
                        {
                            if (feijiKeys.IndexOf(key) == -1 && tmpcardsStat[key] == 3
                            && ldkeys.IndexOf(key) == -1
                            && fjkeys.IndexOf(key) == -1
                            && oldhlszkeys.IndexOf(key) == -1)
                            {
                                if (teldancount == 0)
                                {
                                    break;
                                }

                                if (teldancount == 1)
                                {
                                    
                                    AddIntNumToList(tipsCards, tmpcardsDict[key][0]);

                                    teldancount--;
                                }
                                else if (teldancount == 2)
                                {
                                   
                                    AddIntNumToList(tipsCards, tmpcardsDict[key][0]);
                                    AddIntNumToList(tipsCards, tmpcardsDict[key][1]);

                                    teldancount -= 2;
                                }
                                else if (teldancount >= 3)
                                {
                                    AddIntNumToList(tipsCards, tmpcardsDict[key][0]);
                                    AddIntNumToList(tipsCards, tmpcardsDict[key][1]);
                                    AddIntNumToList(tipsCards, tmpcardsDict[key][2]);

                                    teldancount -= 3;
                                }
                            }
                        }
                    }

                    if (teldancount > 0)
                    {
                        for (int i = 0; i < oldhlszkeyszlist.Count; i++)
                        {
                            foreach (int value in oldhlszkeyszlist[i])
                            {                               
                                if (feijiKeys.IndexOf(value) == -1 && tmpcardsStat[value] == 2 && oldzhastatelist[i])
                                {
                                    if (teldancount == 0)
                                    {
                                        break;
                                    }

                                    if (teldancount == 1)
                                    {
                                        
                                        AddIntNumToList(tipsCards, tmpcardsDict[value][0]);

                                        teldancount--;
                                    }
                                    else if (teldancount >= 2)
                                    {
                                        
                                        AddIntNumToList(tipsCards, tmpcardsDict[value][0]);
                                        AddIntNumToList(tipsCards, tmpcardsDict[value][1]);

                                        teldancount -= 2;
                                    }
                                }
                            }
                        }

                    }
                    if (teldancount > 0)
                    {
                        for (int i = 0; i < oldhlszkeyszlist.Count; i++)
                        {
                            foreach (int value in oldhlszkeyszlist[i])
                            {
                                if (feijiKeys.IndexOf(value) == -1 && tmpcardsStat[value] == 3 && oldzhastatelist[i])
                                {

                                    if (teldancount == 0)
                                    {
                                        break;
                                    }

                                    if (teldancount == 1)
                                    {
                                       
                                        AddIntNumToList(tipsCards, tmpcardsDict[value][0]);

                                        teldancount--;
                                    }
                                    else if (teldancount == 2)
                                    {
                                       
                                        AddIntNumToList(tipsCards, tmpcardsDict[value][0]);
                                        AddIntNumToList(tipsCards, tmpcardsDict[value][1]);

                                        teldancount -= 2;
                                    }
                                    else if (teldancount >= 3)
                                    {
                                        AddIntNumToList(tipsCards, tmpcardsDict[value][0]);
                                        AddIntNumToList(tipsCards, tmpcardsDict[value][1]);
                                        AddIntNumToList(tipsCards, tmpcardsDict[value][2]);

                                        teldancount -= 3;
                                    }
                                }
                            }
                        }

                    }

                    if (teldancount > 0)
                    {
                        for (int i = 0; i < oldhlszkeyszlist.Count; i++)
                        {
                            foreach (int value in oldhlszkeyszlist[i])
                            {
                                if (feijiKeys.IndexOf(value) == -1 && teldancount > 0 && tmpcardsStat[value] == 1 && oldzhastatelist[i])
                                {
                                    AddIntNumToList(tipsCards, tmpcardsDict[value][0]);

                                    teldancount--;
                                   
                                }
                            }
                        }

                    }
                    // Pair runs, then triple runs, are the last sources. If all fail, the list
                    // stays short and the caller drops the run.
                    if (teldancount > 0)
                    {
                        foreach (int key in ldkeys)
                        {
                            if (feijiKeys.IndexOf(key) == -1 && tmpcardsStat[key] == 2)
                            {
                                if (teldancount == 0)
                                {
                                    break;
                                }

                                if (teldancount == 1)
                                {
                                   
                                    AddIntNumToList(tipsCards, tmpcardsDict[key][0]);
                                    teldancount--;
                                }
                                else if (teldancount >= 2)
                                {
                                   
                                    AddIntNumToList(tipsCards, tmpcardsDict[key][0]);
                                    AddIntNumToList(tipsCards, tmpcardsDict[key][1]); 
                                    teldancount -= 2;
                                }
                            }
                        }
                    }

                    if (teldancount > 0)
                    {
                        foreach (int key in ldkeys)
                        {
                            if (feijiKeys.IndexOf(key) == -1 && tmpcardsStat[key] == 3)
                            {
                                if (teldancount == 0)
                                {
                                    break;
                                }

                                if (teldancount == 1)
                                {
                                    AddIntNumToList(tipsCards, tmpcardsDict[key][0]);
                                    teldancount--;
                                }
                                else if (teldancount == 2)
                                {
                                   
                                    AddIntNumToList(tipsCards, tmpcardsDict[key][0]);
                                    AddIntNumToList(tipsCards, tmpcardsDict[key][1]);
                                    teldancount -= 2;
                                }
                                else if (teldancount >= 3)
                                {
                                    AddIntNumToList(tipsCards, tmpcardsDict[key][0]);
                                    AddIntNumToList(tipsCards, tmpcardsDict[key][1]);
                                    AddIntNumToList(tipsCards, tmpcardsDict[key][2]);
                                    teldancount -= 3;
                                }
                            }
                        }

                    }

                    if (teldancount > 0)
                    {
                        foreach (int key in fjkeys)
                        {
                            if (feijiKeys.IndexOf(key) == -1 && tmpcardsStat[key] == 3)
                            {
                                if (teldancount == 0)
                                {
                                    break;
                                }

                                if (teldancount == 1)
                                {
                                   
                                    AddIntNumToList(tipsCards, tmpcardsDict[key][0]);
                                    teldancount--;
                                }
                                else if (teldancount == 2)
                                {
                                   
                                    AddIntNumToList(tipsCards, tmpcardsDict[key][0]);
                                    AddIntNumToList(tipsCards, tmpcardsDict[key][1]);
                                    teldancount -= 2;
                                }
                                else if (teldancount >= 3)
                                {
                                    AddIntNumToList(tipsCards, tmpcardsDict[key][0]);
                                    AddIntNumToList(tipsCards, tmpcardsDict[key][1]);
                                    AddIntNumToList(tipsCards, tmpcardsDict[key][2]);
                                    teldancount -= 3;
                                }
                            }
                        }
                    }
                }

            }
            else
            {
				// Enough free singles: the first dancount are taken. These are the lowest keys,
				// because tmpcardkeys is ascending and any joker was appended last.
				for(int i = 0; i < dancount; i++)
				{
					tipsCards.Add(findCards[i]);
				}

            }
            return tipsCards;
        }
        /// <summary>
        /// 飞机带双
        /// </summary>
        /// <param name="_cardsDict"></param>
        /// <param name="_cardsStat"></param>
        /// <param name="_cardkeys"></param>
        /// <param name="feijiCards"></param>
        /// <returns></returns>
        public static List<int> choiceDuiForFeiji(Dictionary<int, List<int>> _cardsDict, Dictionary<int, int> _cardsStat, List<int> _cardkeys, List<int> feijiCards)
        {
            // Chooses two cards per run key as pairs for the run in feijiCards, after removing
            // three cards of each run key. The sources, in order, are: pairs outside straights;
            // straight groups with a key of four or more (pairs, then triples); lone triples;
            // other straight groups (triples, then pairs); pair runs; triple runs. Each use takes
            // the first two cards of a key. The result may be short, which the caller checks.
            List<int> tipsCards = new List<int>();

            List<int> findCards = new List<int>();


            Dictionary<int, List<int>> tmpcardsDict = GameUtils.Clone(_cardsDict);
            Dictionary<int, int> tmpcardsStat = GameUtils.Clone(_cardsStat);
            List<int> tmpcardkeys = GameUtils.Clone(_cardkeys);


            List<int> feijiKeys = new List<int>();
            foreach (int c in feijiCards)
            {
                int key = GetCardKey(c);
                if (feijiKeys.IndexOf(key) == -1)
                    feijiKeys.Add(key);

            }
            foreach (int _key in feijiKeys)
            {
                if (tmpcardsStat[_key] < 3) return tipsCards;
                tmpcardsStat[_key] -= 3;
                if (tmpcardsStat[_key] == 0)
                {
                    tmpcardsDict.Remove(_key);
                    tmpcardkeys.Remove(_key);
                }
                else
                {
                    tmpcardsDict[_key].RemoveRange(0, 3);
                }
            }

            // For example, a run of two triples needs four cards, i.e. two pairs.
            int pairCount = feijiKeys.Count * 2;

            //顺子
            List<int> oldhlszkeys = new List<int>();
            List<List<int>> oldszcards;
            List<List<int>> oldhlszTemp = GetHeliShunziKeys(tmpcardkeys, tmpcardsDict, out oldszcards, out oldhlszkeys, 0);
            List<bool> oldzhastatelist = new List<bool>();
            List<List<int>> oldhlszkeyszlist = GetShunziKeyList(oldhlszkeys, tmpcardsStat, out oldzhastatelist);// 合理顺子icket集合


            List<int> ldkeys = new List<int>();
            GetLianduis(tmpcardkeys, tmpcardsDict, tmpcardsStat, out ldkeys);
            List<int> fjkeys = new List<int>();
            GetFeijis(tmpcardkeys, tmpcardsDict, tmpcardsStat, out fjkeys);



            //step 1 对

            foreach (int key in tmpcardkeys)
            {
                // This step excludes run keys and straight keys only, so pairs belonging to pair
                // runs are also taken here.
                if (findCards.Count == pairCount)
                {
                    break;
                }
                if (feijiKeys.IndexOf(key) == -1 && tmpcardsStat[key] == 2
                    && oldhlszkeys.IndexOf(key) == -1)
                {
                    AddIntNumToList(findCards, tmpcardsDict[key][0]);
                    AddIntNumToList(findCards, tmpcardsDict[key][1]);

                }
            }

            //step 2.0 不砸牌顺子拆顺子
            if (findCards.Count < pairCount)
            {
                for (int i = 0; i < oldhlszkeyszlist.Count; i++)
                {
                    foreach (int value in oldhlszkeyszlist[i])
                    {
                        if (findCards.Count == pairCount)
                        {
                            break;
                        }
                        if (tmpcardsStat[value] == 2 && oldzhastatelist[i])
                        {
                            AddIntNumToList(findCards, tmpcardsDict[value][0]);
                            AddIntNumToList(findCards, tmpcardsDict[value][1]);
                        }
                    }
                }
            }
            if (findCards.Count < pairCount)
            {
                for (int i = 0; i < oldhlszkeyszlist.Count; i++)
                {
                    foreach (int value in oldhlszkeyszlist[i])
                    {
                        if (findCards.Count == pairCount)
                        {
                            break;
                        }
                        if (tmpcardsStat[value] == 3 && oldzhastatelist[i])
                        {
                            AddIntNumToList(findCards, tmpcardsDict[value][0]);
                            AddIntNumToList(findCards, tmpcardsDict[value][1]);
                        }
                    }
                }
            }
            //step 2.1 拆三张

            if (findCards.Count < pairCount)
            {
                foreach (int key in tmpcardkeys)
                {
                    if (findCards.Count == pairCount)
                    {
                        break;
                    }
                    if (tmpcardsStat[key] == 3 && ldkeys.IndexOf(key) == -1 && fjkeys.IndexOf(key) == -1 && oldhlszkeys.IndexOf(key) == -1)
                    {
                        AddIntNumToList(findCards, tmpcardsDict[key][0]);
                        AddIntNumToList(findCards, tmpcardsDict[key][1]);
                    }
                }
            }

            // step 2.2 砸牌顺子的拆顺子
            if (findCards.Count < pairCount)
            {
                for (int i = 0; i < oldhlszkeyszlist.Count; i++)
                {
                    foreach (int value in oldhlszkeyszlist[i])
                    {
                        if (findCards.Count == pairCount)
                        {
                            break;
                        }
                        if (tmpcardsStat[value] == 3 && !oldzhastatelist[i])
                        {
                            AddIntNumToList(findCards, tmpcardsDict[value][0]);
                            AddIntNumToList(findCards, tmpcardsDict[value][1]);
                        }
                    }
                }

            }
            if (findCards.Count < pairCount)
            {
                for (int i = 0; i < oldhlszkeyszlist.Count; i++)
                {
                    foreach (int value in oldhlszkeyszlist[i])
                    {
                        if (findCards.Count == pairCount)
                        {
                            break;
                        }
                        if (tmpcardsStat[value] == 2 && !oldzhastatelist[i])
                        {
                            AddIntNumToList(findCards, tmpcardsDict[value][0]);
                            AddIntNumToList(findCards, tmpcardsDict[value][1]);
                        }
                    }
                }
            }
            //step 2.3 连对拆对子


            if (findCards.Count < pairCount)
            {
                foreach (int key in ldkeys)
                {
                    if (findCards.Count == pairCount)
                    {
                        break;
                    }
                    if (tmpcardsStat[key] == 2)
                    {
                        AddIntNumToList(findCards, tmpcardsDict[key][0]);
                        AddIntNumToList(findCards, tmpcardsDict[key][1]);
                    }
                }
                foreach (int key in ldkeys)
                {
                    if (findCards.Count == pairCount)
                    {
                        break;
                    }
                    if (tmpcardsStat[key] == 3)
                    {
                        AddIntNumToList(findCards, tmpcardsDict[key][0]);
                        AddIntNumToList(findCards, tmpcardsDict[key][1]);
                    }
                }
            }

            //step 3 飞机拆


            if (findCards.Count < pairCount)
            {
                if (fjkeys.Count > 0)
                {
                    foreach (int key in fjkeys)
                    {
                        if (findCards.Count == pairCount)
                        {
                            break;
                        }
                        if (tmpcardsStat[key] == 3)
                        {
                            AddIntNumToList(findCards, tmpcardsDict[key][0]);
                            AddIntNumToList(findCards, tmpcardsDict[key][1]);
                        }
                    }

                }
            }

            return findCards;
        }

        /// <summary>
        /// 四代二带单张
        /// </summary>
        public static List<int> choiceDanzhangForSidai(Dictionary<int, List<int>> _cardsDict, Dictionary<int, int> _cardsStat, List<int> _cardkeys, int _exceptCard)
        {

            // Chooses two extra cards for a four of _exceptCard, after removing four of that key
            // from cloned groupings. Up to two free singles go into findCards, plus one joker if
            // fewer than two were found and only one joker key is held. With none found, both
            // cards come from the priority ladder, e.g. both cards of a free pair. With one found,
            // one more card is added from the ladder. With two, they are used as they are.
            List<int> tipsCards = new List<int>();

            List<int> findCards = new List<int>();


            Dictionary<int, List<int>> tmpcardsDict = GameUtils.Clone(_cardsDict);
            Dictionary<int, int> tmpcardsStat = GameUtils.Clone(_cardsStat);
            List<int> tmpcardkeys = GameUtils.Clone(_cardkeys);

            // Fewer than four means the key cannot supply the four, so there are no extras.
            if (tmpcardsStat[_exceptCard] < 4) return tipsCards;
            tmpcardsStat[_exceptCard] -= 4;
            if (tmpcardsStat[_exceptCard] == 0)
            {
                tmpcardsDict.Remove(_exceptCard);
                tmpcardkeys.Remove(_exceptCard);
            }
            else
            {
                tmpcardsDict[_exceptCard].RemoveRange(0, 4);
            }

            //顺子
            List<int> oldhlszkeys = new List<int>();
            List<List<int>> oldszcards;
            List<List<int>> oldhlszTemp = GetHeliShunziKeys(tmpcardkeys, tmpcardsDict, out oldszcards, out oldhlszkeys, 0);
            List<bool> oldzhastatelist = new List<bool>();
            List<List<int>> oldhlszkeyszlist = GetShunziKeyList(oldhlszkeys, tmpcardsStat, out oldzhastatelist);// 合理顺子icket集合
            List<int> ldkeys = new List<int>();
            GetLianduis(tmpcardkeys, tmpcardsDict, tmpcardsStat, out ldkeys);
            List<int> fjkeys = new List<int>();
            GetFeijis(tmpcardkeys, tmpcardsDict, tmpcardsStat, out fjkeys);


            bool wangfire = CheckWangFire(tmpcardsStat);

            //step 1 找一张牌单出
            foreach (int key in tmpcardkeys)
            {
                if (key != _exceptCard && key != CARDKEYXW && key != CARDKEYDW && tmpcardsStat[key] == 1
                    && oldhlszkeys.IndexOf(key) == -1)
                {
                    // The stop test sits inside the match, so at most two singles are collected,
                    // lowest keys first.
                    if (findCards.Count == 2)
                    {
                        break;
                    }

                    AddIntNumToList(findCards, tmpcardsDict[key][0]);

                }
            }
            // At most one joker is added, and only when one joker key is held and fewer than two
            // singles were found.
            if (!wangfire && findCards.Count < 2)
            {
                if (tmpcardkeys.IndexOf(CARDKEYXW) != -1)
                {
                    findCards.Add(CARDKEYXW);
                }
                else if (tmpcardkeys.IndexOf(CARDKEYDW) != -1)
                {
                    findCards.Add(CARDKEYDW);
                }
            }

            //step 2 找一对
            if (findCards.Count == 0)
            {
                // Most later blocks run only while nothing has been chosen. The inner loops that
                // take one card at a time top the list up to two.
                if (tipsCards.Count == 0)
                {
                    foreach (int key in tmpcardkeys)
                    {
                        if (key != _exceptCard && tmpcardsStat[key] == 2
                        && ldkeys.IndexOf(key) == -1
                        && oldhlszkeys.IndexOf(key) == -1)
                        {
                            AddIntNumToList(tipsCards, tmpcardsDict[key][0]);
                            AddIntNumToList(tipsCards, tmpcardsDict[key][1]);
                            break;
                        }
                    }
                }
                //step 3 3>= 单出顺子 keyzhalist, zhastatelist;
                if (tipsCards.Count == 0)
                {
                    // First tries two single cards from straight groups with a key of four or
                    // more, then keys held twice or three times there: two cards when none are
                    // chosen, one when one is.
                    for (int i = 0; i < oldhlszkeyszlist.Count; i++)
                    {
                        foreach (int value in oldhlszkeyszlist[i])
                        {
                            if (value != _exceptCard && tipsCards.Count < 2 && tmpcardsStat[value] == 1 && oldzhastatelist[i])
                            {
                                AddIntNumToList(tipsCards, tmpcardsDict[value][0]);
                            }
                        }
                    }

                    for (int number0 = 0; number0 < 2; number0++)
                    {
                        if (tipsCards.Count < 2)
                        {
                            for (int i = 0; i < oldhlszkeyszlist.Count; i++)
                            {
                                foreach (int value in oldhlszkeyszlist[i])
                                {
                                    if (value != _exceptCard && tipsCards.Count < 2 && tmpcardsStat[value] == number0 + 2 && oldzhastatelist[i])
                                    {
                                        if (tipsCards.Count == 0)
                                        {
                                            AddIntNumToList(tipsCards, tmpcardsDict[value][0]);
                                            AddIntNumToList(tipsCards, tmpcardsDict[value][1]);
                                            break;
                                        }
                                        else if (tipsCards.Count == 1)
                                        {
                                            AddIntNumToList(tipsCards, tmpcardsDict[value][0]);
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                //step 4 3
                if (tipsCards.Count == 0)
                {
                    foreach (int key in tmpcardkeys)
                    {
                        if (key != _exceptCard && tmpcardsStat[key] == 3
                            && ldkeys.IndexOf(key) == -1
                            && fjkeys.IndexOf(key) == -1
                            && oldhlszkeys.IndexOf(key) == -1)
                        {
                            AddIntNumToList(tipsCards, tmpcardsDict[key][0]);
                            AddIntNumToList(tipsCards, tmpcardsDict[key][1]);
                            break;
                        }
                        if (tipsCards.Count == 2)
                        {
                            break;
                        }
                    }
                }

                // step 4.5 打顺子
                if (tipsCards.Count == 0)
                {
                    for (int number0 = 0; number0 < 2; number0++)
                    {
                        for (int i = 0; i < oldhlszkeyszlist.Count; i++)
                        {
                            foreach (int value in oldhlszkeyszlist[i])
                            {
                                if (value != _exceptCard && tipsCards.Count < 2 && tmpcardsStat[value] == number0 + 2 && !oldzhastatelist[i])
                                {
                                    if (tipsCards.Count == 0)
                                    {
                                        AddIntNumToList(tipsCards, tmpcardsDict[value][0]);
                                        AddIntNumToList(tipsCards, tmpcardsDict[value][1]);
                                        break;
                                    }
                                    else if (tipsCards.Count == 1)
                                    {
                                        AddIntNumToList(tipsCards, tmpcardsDict[value][0]);
                                        break;
                                    }

                                }
                            }
                        }
                    }

                    for (int i = 0; i < oldhlszkeyszlist.Count; i++)
                    {
                        foreach (int value in oldhlszkeyszlist[i])
                        {
                            if (value != _exceptCard && tipsCards.Count < 2 && tmpcardsStat[value] == 1 && !oldzhastatelist[i])
                            {

                                AddIntNumToList(tipsCards, tmpcardsDict[value][0]);
                                break;

                            }
                        }
                    }

                }


                //step 4.6 连对拆单张 和3带1
                if (tipsCards.Count == 0)
                {
                    foreach (int key in ldkeys)
                    {
                        if (key != _exceptCard && tmpcardsStat[key] == 2)
                        {
                            AddIntNumToList(tipsCards, tmpcardsDict[key][0]);
                            AddIntNumToList(tipsCards, tmpcardsDict[key][1]);
                            break;
                        }

                    }
                }
                if (tipsCards.Count == 0)
                {
                    foreach (int key in ldkeys)
                    {
                        if (key != _exceptCard && tmpcardsStat[key] == 3)
                        {
                            AddIntNumToList(tipsCards, tmpcardsDict[key][0]);
                            AddIntNumToList(tipsCards, tmpcardsDict[key][1]);
                            break;
                        }
                    }
                }

                if (tipsCards.Count == 0)
                {
                    foreach (int key in fjkeys)
                    {
                        if (key != _exceptCard && tmpcardsStat[key] == 3)
                        {
                            AddIntNumToList(tipsCards, tmpcardsDict[key][0]);
                            AddIntNumToList(tipsCards, tmpcardsDict[key][1]);
                            break;
                        }
                    }
                }
            }
            else if (findCards.Count == 1)
            {
                // One free card is kept, and each later step adds only one card, the first of its
                // key.
                tipsCards.Add(findCards[0]);

                //step 2 找一对
                if (tipsCards.Count == 1)
                {
                    foreach (int key in tmpcardkeys)
                    {
                        if (key != _exceptCard && tmpcardsStat[key] == 2 && ldkeys.IndexOf(key) == -1 && oldhlszkeys.IndexOf(key) == -1)
                        {
                            AddIntNumToList(tipsCards, tmpcardsDict[key][0]);
                            break;
                        }
                    }
                }
                //step 3 3>= 单出顺子 keyzhalist, zhastatelist;
                if (tipsCards.Count == 1)
                {
                    for (int i = 0; i < oldhlszkeyszlist.Count; i++)
                    {
                        foreach (int value in oldhlszkeyszlist[i])
                        {
                            if (value != _exceptCard && tipsCards.Count < 2 && tmpcardsStat[value] == 1 && oldzhastatelist[i])
                            {
                                AddIntNumToList(tipsCards, tmpcardsDict[value][0]);
                                break;
                            }
                        }

                    }

                    for (int number0 = 0; number0 < 2; number0++)
                    {
                        if (tipsCards.Count == 1)
                        {
                            for (int i = 0; i < oldhlszkeyszlist.Count; i++)
                            {
                                foreach (int value in oldhlszkeyszlist[i])
                                {
                                    if (value != _exceptCard && tipsCards.Count < 2 && tmpcardsStat[value] == number0 + 2 && oldzhastatelist[i])
                                    {
                                        AddIntNumToList(tipsCards, tmpcardsDict[value][0]);
                                        break;
                                    }
                                }
                            }
                        }
                    }

                }

                //step 4 3
                if (tipsCards.Count == 1)
                {
                    foreach (int key in tmpcardkeys)
                    {
                        if (key != _exceptCard && tmpcardsStat[key] == 3
                            && ldkeys.IndexOf(key) == -1
                            && fjkeys.IndexOf(key) == -1
                            && oldhlszkeys.IndexOf(key) == -1)
                        {
                            AddIntNumToList(tipsCards, tmpcardsDict[key][0]);

                            break;
                        }
                    }
                }

                // step 4.5 打顺子
                for (int number0 = 0; number0 < 2; number0++)
                {
                    if (tipsCards.Count == 1)
                    {
                        for (int i = 0; i < oldhlszkeyszlist.Count; i++)
                        {
                            foreach (int value in oldhlszkeyszlist[i])
                            {
                                if (value != _exceptCard && tipsCards.Count < 2 && tmpcardsStat[value] == number0 + 2 && !oldzhastatelist[i])
                                {
                                    AddIntNumToList(tipsCards, tmpcardsDict[value][0]);
                                    break;
                                }
                            }
                        }
                    }
                }

                if (tipsCards.Count == 1)
                {
                    for (int i = 0; i < oldhlszkeyszlist.Count; i++)
                    {
                        foreach (int value in oldhlszkeyszlist[i])
                        {
                            if (value != _exceptCard && tipsCards.Count < 2 && tmpcardsStat[value] == 1 && !oldzhastatelist[i])
                            {
                                AddIntNumToList(tipsCards, tmpcardsDict[value][0]);
                                break;
                            }
                        }
                    }
                }

                //step 4.6 连对拆单张 和3带1
                if (tipsCards.Count == 1)
                {
                    foreach (int key in ldkeys)
                    {
                        if (key != _exceptCard && tmpcardsStat[key] == 2)
                        {
                            AddIntNumToList(tipsCards, tmpcardsDict[key][0]);
                            break;
                        }

                    }
                    if (tipsCards.Count == 1)
                    {
                        foreach (int key in ldkeys)
                        {
                            if (key != _exceptCard && tmpcardsStat[key] == 3)
                            {
                                AddIntNumToList(tipsCards, tmpcardsDict[key][0]);
                                break;
                            }
                        }
                    }

                }
                if (tipsCards.Count == 1)
                {
                    foreach (int key in tmpcardkeys)
                    {
                        if (key != _exceptCard && tmpcardsStat[key] == 3 && fjkeys.IndexOf(key) != -1)
                        {
                            AddIntNumToList(tipsCards, tmpcardsDict[key][0]);
                            break;
                        }
                    }
                }
            }
            else
            {
                // Two or more free cards: the first two are used.
                tipsCards.Add(findCards[0]);
                tipsCards.Add(findCards[1]);
            }


            return tipsCards;
        }

        /// <summary>
        /// 四带二 双张牌
        /// </summary>
        public static List<int> choiceDuiForSidaiOrSidai(Dictionary<int, List<int>> _cardsDict, Dictionary<int, int> _cardsStat, List<int> _cardkeys, int _exceptCard, bool isSandai)
        {

            // isSandai true asks for one pair after removing three cards; false asks for two pairs
            // after removing four. telepair is the number of cards wanted and tmpcount the number
            // removed.
            int telepair = isSandai ? 2 : 4;
            int tmpcount = isSandai ? 3 : 4;
            // The search order matches choiceDuiForSandai, adding two cards per key until telepair
            // cards are held. The result may be short.
            List<int> tipsCards = new List<int>();
            List<int> findCards = new List<int>();

            Dictionary<int, List<int>> tmpcardsDict = GameUtils.Clone(_cardsDict);
            Dictionary<int, int> tmpcardsStat = GameUtils.Clone(_cardsStat);
            List<int> tmpcardkeys = GameUtils.Clone(_cardkeys);


            if (tmpcardsStat[_exceptCard] < tmpcount) return tipsCards;
            tmpcardsStat[_exceptCard] -= tmpcount;
            if (tmpcardsStat[_exceptCard] == 0)
            {
                tmpcardsDict.Remove(_exceptCard);
                tmpcardkeys.Remove(_exceptCard);
            }
            else
            {
                tmpcardsDict[_exceptCard].RemoveRange(0, tmpcount);
            }

            //顺子
            List<int> oldhlszkeys = new List<int>();
            List<List<int>> oldszcards;
            List<List<int>> oldhlszTemp = GetHeliShunziKeys(tmpcardkeys, tmpcardsDict, out oldszcards, out oldhlszkeys, 0);
            List<bool> oldzhastatelist = new List<bool>();
            List<List<int>> oldhlszkeyszlist = GetShunziKeyList(oldhlszkeys, tmpcardsStat, out oldzhastatelist);// 合理顺子icket集合


            // 拆连队和飞机
            List<int> ldkeys = new List<int>();
            GetLianduis(tmpcardkeys, tmpcardsDict, tmpcardsStat, out ldkeys);
            List<int> fjkeys = new List<int>();
            GetFeijis(tmpcardkeys, tmpcardsDict, tmpcardsStat, out fjkeys);



            //step 2 找一对
            foreach (int key in tmpcardkeys)
            {
                if (findCards.Count == telepair)
                {
                    break;
                }
                if (tmpcardsStat[key] == 2
                    && ldkeys.IndexOf(key) == -1
                    && oldhlszkeys.IndexOf(key) == -1)
                {
                    AddIntNumToList(findCards, tmpcardsDict[key][0]);
                    AddIntNumToList(findCards, tmpcardsDict[key][1]);

                }
            }


            //step 3 3>= 单出顺子 keyzhalist, zhastatelist;
            if (findCards.Count < telepair)
            {
                for (int i = 0; i < oldhlszkeyszlist.Count; i++)
                {
                    foreach (int value in oldhlszkeyszlist[i])
                    {
                        if (findCards.Count == telepair)
                        {
                            break;
                        }
                        if (tmpcardsStat[value] == 2 && oldzhastatelist[i])
                        {
                            AddIntNumToList(findCards, tmpcardsDict[value][0]);
                            AddIntNumToList(findCards, tmpcardsDict[value][1]);
                        }
                    }
                }
            }

            if (findCards.Count < telepair)
            {
                for (int i = 0; i < oldhlszkeyszlist.Count; i++)
                {
                    foreach (int value in oldhlszkeyszlist[i])
                    {
                        if (findCards.Count == telepair)
                        {
                            break;
                        }
                        if (tmpcardsStat[value] == 3 && oldzhastatelist[i])
                        {
                            AddIntNumToList(findCards, tmpcardsDict[value][0]);
                            AddIntNumToList(findCards, tmpcardsDict[value][1]);
                        }
                    }
                }
            }


            //step 4 3
            if (findCards.Count < telepair)
            {
                foreach (int key in tmpcardkeys)
                {
                    if (tmpcardsStat[key] == 3
                        && ldkeys.IndexOf(key) == -1
                        && fjkeys.IndexOf(key) == -1
                        && oldhlszkeys.IndexOf(key) == -1)
                    {
                        AddIntNumToList(findCards, tmpcardsDict[key][0]);
                        AddIntNumToList(findCards, tmpcardsDict[key][1]);
                    }
                    // The stop test follows each add here, so with telepair 4 two different lone
                    // triples can each give a pair.
                    if (findCards.Count == telepair)
                    {
                        break;
                    }
                }
            }

            // step 4.5 打顺子
            if (findCards.Count < telepair)
            {
                for (int i = 0; i < oldhlszkeyszlist.Count; i++)
                {
                    foreach (int value in oldhlszkeyszlist[i])
                    {
                        if (findCards.Count == telepair)
                        {
                            break;
                        }
                        if (tmpcardsStat[value] == 3 && !oldzhastatelist[i])
                        {
                            AddIntNumToList(findCards, tmpcardsDict[value][0]);
                            AddIntNumToList(findCards, tmpcardsDict[value][1]);
                        }
                    }
                }
            }
            if (findCards.Count < telepair)
            {
                for (int i = 0; i < oldhlszkeyszlist.Count; i++)
                {
                    foreach (int value in oldhlszkeyszlist[i])
                    {
                        if (findCards.Count == telepair)
                        {
                            break;
                        }
                        if (tmpcardsStat[value] == 2 && !oldzhastatelist[i])
                        {
                            AddIntNumToList(findCards, tmpcardsDict[value][0]);
                            AddIntNumToList(findCards, tmpcardsDict[value][1]);
                        }
                    }
                }
            }

            //step 4.6 连对拆对子 和3带2

            if (findCards.Count < telepair)
            {
                foreach (int key in ldkeys)
                {
                    if (findCards.Count == telepair)
                    {
                        break;
                    }
                    if (tmpcardsStat[key] == 2)
                    {
                        AddIntNumToList(findCards, tmpcardsDict[key][0]);
                        AddIntNumToList(findCards, tmpcardsDict[key][1]);
                    }
                }
            }

            if (findCards.Count < telepair)
            {
                foreach (int key in ldkeys)
                {
                    if (findCards.Count == telepair)
                    {
                        break;
                    }
                    if (tmpcardsStat[key] == 3)
                    {
                        AddIntNumToList(findCards, tmpcardsDict[key][0]);
                        AddIntNumToList(findCards, tmpcardsDict[key][1]);
                    }
                }
            }

            if (findCards.Count < telepair && fjkeys.Count > 0)
            {
                foreach (int key in fjkeys)
                {
                    if (findCards.Count == telepair)
                    {
                        break;
                    }
                    if (tmpcardsStat[key] == 3)
                    {
                        AddIntNumToList(findCards, tmpcardsDict[key][0]);
                        AddIntNumToList(findCards, tmpcardsDict[key][1]);
                    }
                }
            }


            return findCards;
        }

        /// <summary>
        /// 给组合牌集合分类型
        /// 
        /// </summary>
        /// <param name="allcards">牌面值集合</param>
        /// <param name="cardsDict">牌面字典</param>
        /// <param name="cardsStat">牌面和出现次数字典</param>
        /// <param name="cardkeys">这把牌的牌面键集合</param>
        public static void GetCardsInfo(List<int> allcards, out Dictionary<int, List<int>> cardsDict, out Dictionary<int, int> cardsStat, out List<int> cardkeys)
        {
            // Groups ids into key-to-ids lists, key counts and distinct keys, using the same rule
            // as GetCardKey. cardkeys is left in first-seen order, not sorted, so callers that
            // look for runs sort it first. Each key's list keeps input order.
            int tmpkey = 0;
            cardsDict = new Dictionary<int, List<int>>();
            cardsStat = new Dictionary<int, int>();
            cardkeys = new List<int>();
            foreach (int tmpcard in allcards)
            {
                tmpkey = tmpcard % 13 + 1;
                if (tmpcard > 51)
                    tmpkey = tmpcard;
                else
                    tmpkey = tmpcard % 13 + 1;

                if (tmpkey < 3)
                    tmpkey = tmpkey + 13;

                if (!cardsDict.ContainsKey(tmpkey))
                {
                    cardsDict.Add(tmpkey, new List<int>());
                    cardsStat.Add(tmpkey, 0);
                    cardkeys.Add(tmpkey);
                }

                cardsDict[tmpkey].Add(tmpcard);
                cardsStat[tmpkey] += 1;
            }
        }
        /// <summary>
        /// 根据当前的牌来获取排序分数
        /// </summary>
        /// <param name="i">牌面的Id集合</param>
        /// <returns></returns>
        public static int GetCardSortValue(List<int> i, Dictionary<int, int> cardsStat)
        {
            // Scores a set for bomb comparison from its size and first card: size * 1000 + (count
            // of that key in cardsStat) * 100 + key. Four 7s score 4407 and five 3s score 5503.
            // cardsStat must contain the first card's key, and its count comes from the dictionary
            // passed in, not from the set itself. An empty set scores 1.
            if (i.Count < 1)
                return 1;

            int result = 0;
            int key = DDZBoomGoCardHelper.GetCardKey(i[0]);
            result = i.Count * 1000 + cardsStat[key] * 100 + key;
            // Eight cards score 12500 + key when one key holds all eight, else 6000 + key. For
            // example, 5555 6666 scores 6005, between five of a key (5503 to 5515) and six of a
            // key (6603 and up), matching its GetBombType rank 4.
            if(i.Count == 8)
			{
                if(cardsStat[key] == 8)
				{
                    result = 12500 + key;
                }
                else
				{
                    result = 6000 + key;
				}
            }
            // Only a joker id first makes the key exceed 51. Sizes 1 to 4 then get fixed scores:
            // 1, 5000, 10000 and 12550. The joker pair's 5000 lies between four of a key (4403 to
            // 4415) and five of a key, as in GetBombType.
            if(key > 51)
            {
                switch (i.Count)
				{
                    case 1:
						{
                            result = 1;
						}; break;
                    case 2:
						{
                            result = 5000;
						}; break;
                    case 3:
						{
                            result = 10000;
						}; break;
                    case 4:
						{
                            result = 12550;
						}; break;


				}


            }

            return result;
        }

        /// <summary>
        /// 连炸带 2
        /// </summary>
        /// <param name="cardKeys"></param>
        /// <param name="cardsDict"></param>
        /// <param name="cardsStat"></param>
        /// <returns></returns>
        public static List<List<int>> GetLianZhaChai(List<int> cardKeys, Dictionary<int, List<int>> cardsDict, Dictionary<int, int> cardsStat, int outCardsSortValue)
        {
            // Lists runs of two or more adjacent keys of four or more, ending below CARDKEYE, that
            // outscore outCardsSortValue, sorted by score. Unlike GetZhaTipsNew, it lists every
            // window, overlapping ones included. From each key it takes only as many cards as the
            // smallest key in the window holds, so every run has equal counts per key.
            int numlimit = 4;
            List<List<int>> resultliantips = new List<List<int>>();
            List<int> starkeys = new List<int>();
            for (int i = 0; i < cardKeys.Count; i++)
            {
                int key = cardKeys[i];
                if (cardsStat[key] >= numlimit)
                {
                    starkeys.Add(key);
                }
            }

            for (int i = 0; i < starkeys.Count; i++)
            {
                for (int count = starkeys.Count; count >= 2; count--)
                {
                    if (starkeys[i] + count - 1 < CARDKEYE && i + count - 1 < starkeys.Count && starkeys[i + count - 1] == starkeys[i] + count - 1)
                    {
                        // For example, 5555 666666 gives cardsCount 4 and the 8-card run 5555
                        // 6666, scored 6005.
                        int cardsCount = cardsDict[starkeys[i]].Count;
                        List<int> bestShunzi = new List<int>();
                        for (int j = 0; j < count; j++)
                        {
                            List<int> lianzhaCards = cardsDict[starkeys[i] + j];
                            cardsCount = cardsCount > lianzhaCards.Count ? lianzhaCards.Count : cardsCount;

                        }

                        for (int j = 0; j < count; j++)
                        {
                            for (int tmpcount = 0; tmpcount < cardsCount; tmpcount++)
                            {
                                bestShunzi.Add(cardsDict[starkeys[i] + j][tmpcount]);

                            }
                        }

                        // Only runs that outscore the previous play are kept.
                        int shunziSortValue = GetCardSortValue(bestShunzi, cardsStat);
                        if (shunziSortValue > outCardsSortValue)
                        {
                            resultliantips.Add(bestShunzi);
                        }

                    }
                }
            }
            // Sorted ascending by score, so the weakest run that still wins comes first.
            resultliantips.Sort(delegate (List<int> x, List<int> y)
            {
                int xvalue = GetCardSortValue(x, cardsStat);
                int yvalue = GetCardSortValue(y, cardsStat);

                return xvalue - yvalue;
            });

            return resultliantips;

        }
        #endregion
        #region

        /// <summary>
        /// 加数字到数组
        /// </summary>
        /// <param name="addTo"></param>
        /// <param name="intnum"></param>
        private static void AddIntNumToList(List<int> addTo, int intnum)
        {
            // Appends intnum only when absent, so a chooser's list never names the same id twice.
            // An id already present, such as a second copy of the same joker id, is not added
            // again.
            if (addTo.IndexOf(intnum) == -1)
            {
                addTo.Add(intnum);
            }
        }
        #endregion
    }
}
