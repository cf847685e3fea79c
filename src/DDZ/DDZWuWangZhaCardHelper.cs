/*
 * Classifies a played hand of integer card codes into a numbered play type, decides whether one
 * hand may be played over another, and builds ordered hint lists of candidate plays from a hand
 * grouped by rank. Each entry point first turns card codes into three parallel structures: a
 * rank-to-codes dictionary, a rank-to-count dictionary and a list of rank keys. The private Is*
 * predicates and FindFeiji read only those counts. CanSend types both hands with GetCardType and,
 * when both are bombs, ranks them with GetBombType. The Get*TipBySort builders call
 * GetHeliShunziKeys, GetShunziKeyList, GetLianduis and GetFeijis to learn which ranks sit in
 * straights, pair runs and triple runs, take kickers from the choice* helpers, and append the
 * bombs from GetAllZha; every member is static and no state is kept between calls.
 */
using System.Collections.Generic;
using System.Linq;

namespace DDZ {
    /// <summary>
    /// Card codes are plain ints. Codes 0 to 51 map to rank v % 13 + 1, and ranks 1 and 2 are
    /// raised by 13 so they sort above K; codes above 51 keep their own value as their rank.
    /// Traced: code 12 gives 13, code 13 gives 1 and then 14 (CARDKEYA), code 14 gives 2 and then
    /// 15 (CARDKEYE), and code 53 stays 53 (CARDKEYDW). The grouping loops and GetCardKey all use
    /// this mapping; SortSidai and SortFeijiWithPair treat codes above 51 differently.
    /// </summary>
    public class DDZWuWangZhaCardHelper {
        /// <summary>
        /// A
        /// </summary>
        public const int CARDKEYA = 14;
        /// <summary>
        /// 2
        /// </summary>
        public const int CARDKEYE = 15;
        /// <summary>
        /// 大王
        /// </summary>
        public const int CARDKEYDW = 53;
        // Server play types beside CardCommon's, as WuWangZhaMyPlayerComment switches on them.
        public const int DDZ_POKER_OUT_TYPE_THREE_SINGLE_DOUBLE_BELT = 9;
        /// <summary>
        /// Equals the value that GetCardType returns for a plane with pairs (飞机带对).
        /// </summary>
        public const int DDZ_POKER_OUT_TYPE_THREE_AIRCRAFT_WITHPAIR = 10;
        /// <summary>
        /// Equals CARDKEYA, the value GetCardType returns for two big jokers or for one card each
        /// of codes 52 and 53.
        /// </summary>
        public const int DDZ_POKER_OUT_TYPE_ONLY_SINGLE_ROCKET = 14;

        /// <summary>
        /// 获取 出牌类型
        /// </summary>
        /// <param name="allcards"></param>
        /// <returns></returns>
        public static int GetCardType(List<int> allcards, out int keyvalue, out int feijicount, int cardTypeId = 0) {
            // Both outs are cleared before grouping starts, and the private overload sets them
            // again.
            feijicount = 0;
            keyvalue = 0;

            // The three collections are filled in one pass and stay in step. cardsDict holds the
            // raw codes of each rank, cardsStat holds their count, and cardkeys holds each rank
            // once, in first-seen order until the sort below. Example: codes 0, 13 and 2 give
            // ranks 14, 14 and 3, so cardsStat becomes {14:2, 3:1} and cardkeys ends as [3, 14].
            Dictionary<int, List<int>> cardsDict = new Dictionary<int, List<int>>();
            Dictionary<int, int> cardsStat = new Dictionary<int, int>();
            List<int> cardkeys = new List<int>();

            int cardvalue = 0;
            int v = 0;

            for (int i = 0; i < allcards.Count; i++) {
                v = allcards[i];
                // Codes 52 and 53 are used directly as ranks. They sit far above 15, so every run
                // check that caps ranks at CARDKEYA, or keeps them below CARDKEYE, leaves them
                // out.
                if (v > 51) {
                    cardvalue = v; //大小王 直接用数字!
                } else {
                    // Codes 0 to 51 fall into thirteen ranks. For example 5 and 18 both give rank
                    // 6, so cards of the same rank in different suits group together.
                    cardvalue = v % 13 + 1;
                }
                // Only ranks 1 and 2 pass this test and become 14 and 15. Joker codes are already
                // above 51 and are not affected.
                if (cardvalue < 3) {
                    cardvalue += 13; //A>K
                }


                // The first card of a rank creates its entry in all three collections at once,
                // which keeps their key sets identical.
                if (!cardsDict.ContainsKey(cardvalue)) {
                    cardsDict.Add(cardvalue, new List<int>());
                    cardsStat.Add(cardvalue, 0);
                    cardkeys.Add(cardvalue);
                }
                cardsDict[cardvalue].Add(v);
                cardsStat[cardvalue] += 1;
            }
            // The run checks need sorted keys. FindFeiji tests contiguity by list position,
            // reading the key count - 1 places further on.
            cardkeys.Sort();

            // The overload decides the type from the counts. allcards is passed on only for its
            // total size and for joker lookups.
            return GetCardType(cardsStat, cardkeys, allcards, out keyvalue, out feijicount, cardTypeId);
        }

        /// <summary>
        /// 获取 出牌类型
        /// </summary>
        /// <returns></returns>
        private static int GetCardType(Dictionary<int, int> cardsStat, List<int> cardkeys, List<int> cards, out int keyvalue, out int feijicount, int cardTypeId = 0) {
            // Checks run in a fixed order and the first match wins, so moving a branch changes how
            // ambiguous hands are typed. Return codes, as the inline comments name them: 1 single,
            // 2 pair, 3 bare triple, 4 triple with one, 5 triple with pair, 6 straight, 7 pair
            // run, 8 bare plane, 9 plane with singles, 10 plane with pairs, 11 four with singles,
            // 12 four with pairs, 13 bomb or bomb run, CARDKEYA (14) for the joker pair, and 0 for
            // anything invalid.
            keyvalue = 0;
            feijicount = 0; //飞机带翅膀尾巴

            // A null or empty count table means there are no cards, and 0 marks the hand as
            // unplayable.
            if (cardsStat == null || cardsStat.Count == 0) {
                return 0;
            }


            //是否 连炸
            bool isLianzha = IsLianZha(cardsStat, cardkeys, out keyvalue);
            //单张
            if (cardsStat.Count == 1) {
                // With one distinct rank, two or more big jokers type as the joker pair. Otherwise
                // the card count picks single, pair, bare triple or bomb. A count no branch
                // matches goes on past the later checks, which all need two ranks, and ends as 0.
                foreach (var item in cardsStat) {
                    if (item.Key == CARDKEYDW && cardsStat[item.Key] >= 2) { //大小王 2个王就不用解析了
                        keyvalue = item.Key;
                        return CARDKEYA;
                    } else if (cardsStat[item.Key] == 1) { //单张
                        keyvalue = item.Key;
                        return 1;
                    } else if (cardsStat[item.Key] == 2) { //对子
                        keyvalue = item.Key;
                        return 2;
                    } else if (cardsStat[item.Key] == 3 && cards.Count == 3) { //3张
                        keyvalue = item.Key;
                        return 3; //3张不带牌的
                    } else if (cardsStat[item.Key] == 4) { //4张 那是炸弹
                        keyvalue = item.Key;
                        return 13;
                    }
                }
            } else if (cardkeys.Count == 2) {

                // Five big jokers plus one other card type as four with singles (11). Traced
                // through IsSiDaiDan with {53:5, x:1}: the total is 6, the key becomes 53, and the
                // kicker test lets a count of 1 through, so it returns true.
                if (cards.Count(x => x == CARDKEYDW) == 5) {
                    if (cards.Count(x => x != CARDKEYDW) == 1 && IsSiDaiDan(cardsStat, cardkeys, out keyvalue)) {//五个大王带一张单牌
                        return 11;
                    }
                }
                // With two ranks and four cards, a rank holding three or more can only be a 3+1
                // split. IsSandaiDan does not check the other rank, so the count of four is what
                // bounds it.
                if (cards.Count == 4 && IsSandaiDan(cardsStat, cardkeys, out keyvalue)) { //三带一
                    return 4;
                } else if (cards.Count == 5 && IsSandaiDui(cardsStat, cardkeys, out keyvalue)) { //三带对
                    return 5;
                } else if (cards.Count == 2 && cards.IndexOf(52) != -1 && cards.IndexOf(CARDKEYDW) != -1) {
                    return CARDKEYA;
                } else if (cards.Count == 8 && isLianzha) { //连炸 2个炸
                    return 13;
                }
            } else {
                //大于 2种牌
                if (isLianzha) { //3连炸，4连炸
                    // Three to five adjacent ranks qualify only when the total is exactly four
                    // cards per rank, e.g. 12 cards for 5555 6666 7777.
                    if (cardkeys.Count == 3 || cardkeys.Count == 4 || cardkeys.Count == 5) {
                        if (cards.Count == cardkeys.Count * 4) {
                            return 13;
                        }
                    }
                }
            }



            // Hands that no earlier branch returned for come here, including two-rank hands such
            // as 33 44 or 4444 99. A straight (6) needs five or more single ranks with no gap and
            // none above A, e.g. 10 J Q K A, key 10. A pair run (7) needs three or more such ranks
            // holding exactly two cards each.
            if (cardkeys.Count >= 2) {
                //顺子
                if (cardkeys.Count >= 5 && IsShunzi(cardsStat, cardkeys, out keyvalue)) {
                    return 6;
                } else
                //连对
                if (cardkeys.Count >= 3 && IsLiandui(cardsStat, cardkeys, out keyvalue)) {
                    return 7;
                } else if (cards.Count % 3 == 0 && cardkeys.Count >= 2 && IsFeijhi0(cardsStat, cardkeys, out keyvalue)) { //飞机不带
                    return 8;
                } else if (cards.Count % 4 == 0 && IsFeijhiDan(cardsStat, cardkeys, out keyvalue)) { //飞机带单
                    if (cardTypeId == 0 || cardTypeId == 9)
                        return 9;
                }
                // A plane with pairs needs a card count divisible by 5 and at least three ranks.
                // 333 444 55 66 (10 cards) gives key 3, and a four such as 5555 can stand in for
                // two pairs.
                if (cards.Count % 5 == 0 && cardkeys.Count >= 3 && IsFeijhiDui(cardsStat, cardkeys, out keyvalue)) { //飞机带对
                    return 10;
                } else if (cardkeys.Count >= 2 && IsSiDaiDan(cardsStat, cardkeys, out keyvalue)) { //四带单
                    return 11;
                } else if (cardkeys.Count >= 2 && IsSiDaiDui(cardsStat, cardkeys, out keyvalue)) { //四带对
                    if (cardTypeId == 0 || cardTypeId == 12)
                        return 12;
                }
                // A last bomb-run test over the same counts. Any hand still unmatched falls to 0.
                if (IsLianZha(cardsStat, cardkeys, out keyvalue)) { //连炸
                    return 13;
                }
            }
            return 0;//无效牌型
        }


        /// <summary>
        /// 连炸
        /// </summary>
        /// <returns></returns>
        private static bool IsLianZha(Dictionary<int, int> cardsStat, List<int> cardkeys, out int keyvalue) {
            // A bomb run needs at least two ranks, none above A, with no gaps between them, and
            // every rank holding the same count of four or more. Because keys are distinct, a span
            // equal to the key count means no gaps. For 5555 6666 the span is 6 - 5 + 1 = 2, which
            // matches two keys, so the key is 5.
            keyvalue = 0;
            if (cardkeys.Count < 2)//连炸 小于2组
            {
                return false;
            }
            List<int> nostreaktmpl = null;

            if (nostreaktmpl == null)
                nostreaktmpl = cardkeys;

            // Besides the jokers, the 2 (rank 15) also exceeds CARDKEYA, so runs that pass through
            // 2 are refused as well.
            if (nostreaktmpl.Max() > CARDKEYA) //带王就不是连牌
            {
                return false;
            }

            if (nostreaktmpl.Max() - nostreaktmpl.Min() + 1 == nostreaktmpl.Count) {
                // The lowest rank sets the count every rank must match. 5555 666 fails because the
                // counts differ, and 555 666 fails the four-card floor.
                int first = cardsStat[nostreaktmpl.Min()];
                if (first < 4) return false;
                for (int i = 0; i < nostreaktmpl.Count; i++) {
                    if (cardsStat[nostreaktmpl[i]] != first) return false;
                }

                // The lowest rank becomes the key. GetBombType hands it to CanSend for the
                // tie-break between bombs of the same level.
                if (keyvalue == 0)
                    keyvalue = nostreaktmpl.Min();
                return true;
            }
            return false;
        }

        /// <summary>
        /// 是否可以打出牌
        /// </summary>
        /// <param name="cards"></param>
        /// <param name="upcards"></param>
        /// <param name="mycardtype"></param>
        /// <param name="outedCardtype"></param>
        /// <returns></returns>
        public static bool CanSend(List<int> cards, List<int> upcards, int mycardtype, int outedCardtype) {
            // With nothing to beat (upcards null or empty), any valid own type can be played.
            if (upcards == null || upcards.Count == 0) {
                if (mycardtype > 0) {
                    return true; //上家不出牌，那直接可以出牌
                }
            }

            // With null upcards and an invalid own type, the answer is false. With an empty list
            // and type 0, every branch below needs a matching mycardtype, so the result also ends
            // as false.
            if (upcards == null) //上家给出不构成牌的牌
            {
                return false;
            }

            int srccardValue = 0;
            int srcleft = 0;
            // Both hands are typed only to get their key ranks; the decision uses the types passed
            // in. Each type is passed as cardTypeId, so plane-with-singles (9) and four-with-pairs
            // (12) come back only when they match the stated type.
            GetCardType(cards, out srccardValue, out srcleft, mycardtype);
            int destcardValue = 0;
            int destleft = 0;
            GetCardType(upcards, out destcardValue, out destleft, outedCardtype);

            //都是炸类型
            if (outedCardtype >= 13 && mycardtype >= 13) {
                //炸弹一样的类型 比牌大小
                int mykeyvalue;
                int mybombid = GetBombType(cards, out mykeyvalue);
                int outkeyvalue;
                int outBobam = GetBombType(upcards, out outkeyvalue);
                if (mybombid > outBobam) {
                    return true;
                } else if (mybombid == outBobam && mykeyvalue > outkeyvalue) {
                    return true;
                }
                return false;
            }

            // Only non-bomb upcards reach this point, because any case with a bomb on both sides
            // was decided above. So the joker pair always wins here.
            if (mycardtype == CARDKEYA) {
                return true;
            }

            // Here outedCardtype is below 13, so a bomb beats any ordinary play.
            if (outedCardtype != 13 && mycardtype == 13) {
                return true;
            }

            // Types 1 to 5, 11 and 12 always have a fixed card count, so only the type and a
            // higher key rank need to match.
            if (outedCardtype == 1) {
                if (mycardtype == 1 && srccardValue > destcardValue) {
                    return true;
                }
            } else if (outedCardtype == 2) {
                if (mycardtype == 2 && srccardValue > destcardValue) {
                    return true;
                }
            } else if (outedCardtype == 3) {
                if (mycardtype == 3 && srccardValue > destcardValue) {
                    return true;
                }
            } else if (outedCardtype == 4) {
                if (mycardtype == 4 && srccardValue > destcardValue) {
                    return true;
                }
            } else if (outedCardtype == 5) {
                if (mycardtype == 5 && srccardValue > destcardValue) {
                    return true;
                }
            } else if (outedCardtype == 6) {
                // Straights and pair runs vary in length, so the card counts must match before
                // keys are compared. 34567 cannot be beaten by the six-card 456789.
                if (mycardtype == 6 && cards.Count != upcards.Count) {
                    return false;
                }
                if (mycardtype == 6 && srccardValue > destcardValue) {
                    return true;
                }
            } else if (outedCardtype == 7) {
                // For pair runs a size mismatch refuses the play whatever mycardtype is.
                if (cards.Count != upcards.Count) {
                    return false;
                }
                if (mycardtype == 7 && srccardValue > destcardValue) {
                    return true;
                }
            } else if (outedCardtype == 8) {
                // Bare planes and planes with pairs also need equal size. The size test sits
                // inside the key test, so a lower key returns false either way.
                if (outedCardtype == mycardtype && srccardValue > destcardValue) {
                    if (cards.Count != upcards.Count) {
                        return false;
                    }
                    return true;
                }
            } else if (outedCardtype == 9) {
                // A plane with singles can be beaten by a plane with singles, or by a bare plane,
                // of the same card count with a higher key. Since a bare plane's count is a
                // multiple of 3 and this type's count a multiple of 4, the counts must be
                // multiples of 12. Example: 444 555 666 777 (key 4) beats 333 444 555 + 6 7 8 (key
                // 3).
                if (srccardValue > destcardValue) {
                    if (mycardtype == 9 && srccardValue > destcardValue && cards.Count == upcards.Count) {
                        return true;
                    } else if (mycardtype == 8 && srccardValue > destcardValue && cards.Count == upcards.Count) {//飞机不带的也能打飞机带单
                        return true;
                    }
                }
            } else if (outedCardtype == 10) {
                if (outedCardtype == mycardtype && srccardValue > destcardValue) {
                    if (cards.Count != upcards.Count) {
                        return false;
                    }
                    return true;
                }
            } else if (outedCardtype == 13) {
                if (mycardtype == 13 && srccardValue > destcardValue) {
                    return true;
                }
            } else if (outedCardtype == 11) {
                if (mycardtype == 11 && srccardValue > destcardValue) {
                    return true;
                }
            } else if (outedCardtype == 12) {
                if (mycardtype == 12 && srccardValue > destcardValue) {
                    return true;
                }
            }

            // Any type pairing not listed above, or a key that is lower or equal, cannot be
            // played.
            return false;
        }
        /// <summary>
        /// 获取 炸弹类型
        /// </summary>
        /// <param name="allcards"></param>
        /// <returns></returns>
        public static int GetBombType(List<int> allcards, out int keyvalue) {
            keyvalue = 0;

            Dictionary<int, List<int>> cardsDict = new Dictionary<int, List<int>>();
            Dictionary<int, int> cardsStat = new Dictionary<int, int>();
            List<int> cardkeys = new List<int>();

            int cardvalue = 0;
            int v = 0;
            for (int i = 0; i < allcards.Count; i++) {
                v = allcards[i];
                if (v > 51) {
                    cardvalue = v; //大小王 直接用数字!
                } else {
                    cardvalue = v % 13 + 1;
                }
                if (cardvalue < 3) {
                    cardvalue += 13; //A>K
                }


                if (!cardsDict.ContainsKey(cardvalue)) {
                    cardsDict.Add(cardvalue, new List<int>());
                    cardsStat.Add(cardvalue, 0);
                    cardkeys.Add(cardvalue);
                }
                cardsDict[cardvalue].Add(v);
                cardsStat[cardvalue] += 1;
            }
            cardkeys.Sort();
            // Grouping works as in GetCardType; only the counts and the sorted keys are passed to
            // the level calculation.
            return GetBombType(cardsStat, cardkeys, allcards, out keyvalue);
        }

        /// <summary>
        /// 获取 炸弹类型
        /// </summary>
        /// <returns></returns>
        private static int GetBombType(Dictionary<int, int> cardsStat, List<int> cardkeys, List<int> cards, out int keyvalue) {
            // Ranks a bomb into levels: 1 for one four, 2/4/6/8 for two to five big jokers,
            // 3/5/7/9 for runs of two to five adjacent fours, and 0 for anything else. The joker
            // levels fall between the run levels, so two big jokers (2) sit between a single four
            // and a two-bomb run (3). keyvalue is the joker code, the rank of the four, or the
            // lowest rank of the run.
            keyvalue = 0;

            if (cardsStat == null || cardsStat.Count == 0) {
                return 0;
            }

            //是否 连炸
            bool isLianzha = IsLianZha(cardsStat, cardkeys, out keyvalue);
            //单张
            if (cardsStat.Count == 1) {
                foreach (var item in cardsStat) {
                    // A single big joker matches none of the counts, so the loop ends and 0 is
                    // returned.
                    if (item.Key == CARDKEYDW) { //大小王 2个王就不用解析了
                        keyvalue = item.Key;
                        if (item.Value == 2) {
                            return 2;
                        } else if (item.Value == 3) {
                            return 4;
                        } else if (item.Value == 4) {
                            return 6;
                        } else if (item.Value == 5) {
                            return 8;
                        }
                    } else if (item.Value == 4) { //4张 那是炸弹
                        keyvalue = item.Key;
                        return 1;
                    }
                }
            } else if (cardkeys.Count == 2) {
                // A run level requires exactly four cards per rank, which the total card count
                // enforces: 8 cards for two keys, 12 for three, 16 for four and 20 for five.
                if (cards.Count == 8 && isLianzha) { //连炸 2个炸
                    return 3;
                }
            } else if (cardkeys.Count == 3) {//连炸 3个炸
                if (cards.Count == 12 && isLianzha) { //连炸
                    return 5;
                }
            } else if (cardkeys.Count == 4) {
                if (cards.Count == 16 && isLianzha) { //连炸 4个炸
                    return 7;
                }
            } else if (cardkeys.Count == 5 && cards.Count == 20 && isLianzha) { //连炸 5个炸
                return 9;
            }
            return 0;
        }
        /// <summary>
        /// 三带单
        /// </summary>
        /// <param name="cardsStat"></param>
        /// <param name="cardkeys"></param>
        /// <param name="keyvalue"></param>
        /// <returns></returns>
        private static bool IsSandaiDan(Dictionary<int, int> cardsStat, List<int> cardkeys, out int keyvalue) {
            // Finds a rank holding three or more cards and returns it as the key; the kicker is
            // not examined. With four cards at most one rank can reach three, so the loop never
            // has two candidates to choose between.
            keyvalue = 0;
            foreach (var item in cardsStat) {
                if (item.Value >= 3) {
                    keyvalue = item.Key;
                }
            }
            if (keyvalue > 0) {
                return true;
            }
            return false;
        }
        /// <summary>
        /// 三带对
        /// </summary>
        /// <param name="cardsStat"></param>
        /// <param name="cardkeys"></param>
        /// <param name="keyvalue"></param>
        /// <returns></returns>
        private static bool IsSandaiDui(Dictionary<int, int> cardsStat, List<int> cardkeys, out int keyvalue) {
            // The key is the rank holding three or more cards. When there are two ranks, the other
            // must hold exactly two. 777 88 gives key 7; 3333 4 returns false because 4 has one
            // card.
            keyvalue = 0;
            foreach (var item in cardsStat) {
                if (item.Value >= 3) {
                    keyvalue = item.Key;
                }
            }

            if (cardsStat.Count == 2) {
                foreach (var item in cardsStat.Keys) {
                    if (item != keyvalue && cardsStat[item] != 2) {
                        return false; //另外一种牌必须是2张
                    }
                }
            }

            if (keyvalue > 0) {
                return true;
            }
            return false;
        }
        /// <summary>
        /// 顺子判断
        /// </summary>
        /// <returns></returns>
        private static bool IsShunzi(Dictionary<int, int> cardsStat, List<int> cardkeys, out int keyvalue) {
            // Every rank must hold exactly one card, with no gaps and none above A. 10 J Q K A
            // gives ranks 10 to 14 and key 10; J Q K A 2 fails because 2 is rank 15.
            keyvalue = 0;
            if (cardkeys.Count < 5)//顺子至少5个牌
            {
                return false;
            }
            List<int> nostreaktmpl = null;

            if (nostreaktmpl == null)
                nostreaktmpl = cardkeys;

            if (nostreaktmpl.Max() > CARDKEYA) //带王就不是连牌
            {
                return false;
            }

            if (nostreaktmpl.Max() - nostreaktmpl.Min() + 1 == nostreaktmpl.Count) {
                for (int i = 0; i < nostreaktmpl.Count; i++) {
                    if (cardsStat[nostreaktmpl[i]] != 1) return false;
                }

                if (keyvalue == 0)
                    keyvalue = nostreaktmpl.Min();
                return true;
            }
            return false;
        }

        /// <summary>
        /// 连对 332244 6张左右
        /// </summary>
        /// <returns></returns>
        private static bool IsLiandui(Dictionary<int, int> cardsStat, List<int> cardkeys, out int keyvalue) {
            // Three or more adjacent ranks of exactly two cards each, none above A. 33 44 55 gives
            // key 3, while 33 44 555 fails on the count.
            keyvalue = 0;
            if (cardkeys.Count < 3) {
                return false;
            }

            List<int> nostreaktmpl = null;

            if (nostreaktmpl == null)
                nostreaktmpl = cardkeys;

            if (nostreaktmpl.Max() > CARDKEYA) //带王就不是连牌
            {
                return false;
            }

            if (nostreaktmpl.Max() - nostreaktmpl.Min() + 1 == nostreaktmpl.Count) {
                for (int i = 0; i < nostreaktmpl.Count; i++) {
                    if (cardsStat[nostreaktmpl[i]] != 2) return false;
                }

                if (keyvalue == 0)
                    keyvalue = nostreaktmpl.Min();
                return true;
            }
            return false;
        }

        /// <summary>
        /// 飞机 KKKAAA 六张左右
        /// </summary>
        /// <returns></returns>
        private static bool IsFeijhi0(Dictionary<int, int> cardsStat, List<int> cardkeys, out int keyvalue) {
            // Two or more adjacent ranks of exactly three cards each. The 2 check and the maximum
            // check both keep 2 and the jokers out. 333 444 gives key 3; 222 AAA fails.
            keyvalue = 0;
            if (cardkeys.Count < 2) {
                return false;
            }
            foreach (int v in cardkeys) {
                if (v == CARDKEYE) return false;
            }

            List<int> nostreaktmpl = null;

            if (nostreaktmpl == null)
                nostreaktmpl = cardkeys;

            if (nostreaktmpl.Max() > CARDKEYA) //带王就不是连牌
            {
                return false;
            }

            if (nostreaktmpl.Max() - nostreaktmpl.Min() + 1 == nostreaktmpl.Count) {
                for (int i = 0; i < nostreaktmpl.Count; i++) {
                    if (cardsStat[nostreaktmpl[i]] != 3) return false;
                }

                if (keyvalue == 0)
                    keyvalue = nostreaktmpl.Min();
                return true;
            }
            return false;
        }
        /// <summary>
        /// 飞机带单
        /// </summary>
        /// <param name="cardsStat"></param>
        /// <param name="cardkeys"></param>
        /// <param name="keyvalue"></param>
        /// <returns></returns>
        private static bool IsFeijhiDan(Dictionary<int, int> cardsStat, List<int> cardkeys, out int keyvalue) {
            // For a plane with singles the run length is total / 4, so 8 cards need two triples
            // and 12 need three. FindFeiji returns the lowest rank of each window of that length
            // whose ranks each hold three or more. That list of start ranks must itself have no
            // gaps, and each start must hold three or more.
            keyvalue = 0;
            if (cardkeys.Count < 2) {
                return false;
            }
            //大小王可以三张，所以要计算下
            int totalCount = 0;
            foreach (int v in cardsStat.Values) {
                totalCount += v;
            }
            if (totalCount % 2 != 0 && totalCount < 8) {
                return false;
            }
            //根据数量，动态找连牌
            List<int> nostreaktmpl = FindFeiji(cardsStat, cardkeys, 0, totalCount / 4, false);

            if (nostreaktmpl.Count == 0 || nostreaktmpl.Max() > CARDKEYA) //带王就不是连牌
            {
                return false;
            }

            if (nostreaktmpl.Max() - nostreaktmpl.Min() + 1 == nostreaktmpl.Count) {
                for (int i = 0; i < nostreaktmpl.Count; i++) {
                    if (cardsStat[nostreaktmpl[i]] < 3) {
                        return false;
                    }
                }
                if (keyvalue == 0)
                    keyvalue = nostreaktmpl.Min();
                return true;
            }
            return false;
        }
        /// <summary>
        /// 飞机带对
        /// </summary>
        /// <param name="cardsStat"></param>
        /// <param name="cardkeys"></param>
        /// <param name="keyvalue"></param>
        /// <returns></returns>
        private static bool IsFeijhiDui(Dictionary<int, int> cardsStat, List<int> cardkeys, out int keyvalue) {
            // For a plane with pairs the run length is total / 5, so 10 cards mean two triples and
            // two pairs. Every rank must hold 2, 3 or 4 cards. FindFeiji with withPair accepts
            // only exact triples, and CheckDuiZiCount confirms the remaining cards split into as
            // many pairs as the run has ranks.
            keyvalue = 0;
            if (cardkeys.Count < 3) {
                return false;
            }
            int totalCount = 0;
            foreach (int v in cardsStat.Values) {
                if (v != 2 && v != 3 && v != 4) {/*新斗地主一组牌必须同种大小且可以是 对子、3不带、3带1、炸弹四个X，无王炸！*/
                    return false;//每种牌必须为对子或3不带，其他不能
                }
                totalCount += v;
            }

            int feijiCount = totalCount / 5;
            // Example 333 444 55 66: feijiCount is 2, only the window at 3 is made of exact
            // triples, and the leftovers 0, 0, 2, 2 give two pairs, so the key is 3. 333 444 5555
            // also passes, with the four counting as two pairs.
            List<int> nostreaktmpl = FindFeiji(cardsStat, cardkeys, 0, feijiCount, true);
            if (nostreaktmpl.Count == 0 || nostreaktmpl.Max() > CARDKEYA) //带王就不是连牌
            {
                return false;
            }

            if (!CheckDuiZiCount(cardsStat, cardkeys, nostreaktmpl, feijiCount)) {
                return false;
            }

            if (nostreaktmpl.Max() - nostreaktmpl.Min() + 1 == nostreaktmpl.Count) {
                for (int i = 0; i < nostreaktmpl.Count; i++) {
                    if (cardsStat[nostreaktmpl[i]] != 3) {
                        return false;
                    }
                }
                if (keyvalue == 0)
                    keyvalue = nostreaktmpl.Min();
                return true;
            }
            return false;
        }
        /// <summary>
        /// Tries each candidate start in tmpkys. It subtracts three from the feijiCount ranks that
        /// begin at that start, then requires every remaining nonzero count to be even and the
        /// pairs to add up to feijiCount. The first start that passes returns true; otherwise the
        /// failing result of the last attempt is returned. An empty tmpkys returns true, which
        /// IsFeijhiDui rules out by rejecting an empty list first.
        /// </summary>
        static bool CheckDuiZiCount(Dictionary<int, int> _cardsStat, List<int> _cardkeys, List<int> tmpkys, int feijiCount) {
            bool checkRet = true;
            Dictionary<int, int> tmpStat = new Dictionary<int, int>();
            foreach (int v in tmpkys) {
                checkRet = true;
                tmpStat.Clear();
                tmpStat = GameUtils.Clone(_cardsStat);
                for (int i = 0; i < feijiCount; i++) {
                    tmpStat[v + i] -= 3;
                }
                int againCount = 0;
                foreach (int k in tmpStat.Keys) {
                    int rankCount = tmpStat[k];
                    // A zero means the triples used up the rank. An odd leftover cannot be made
                    // into pairs, so that start fails.
                    if (rankCount != 0 && rankCount % 2 > 0) {
                        checkRet = false;
                        break;
                    } else {
                        againCount += rankCount / 2;
                    }
                }
                if (againCount != feijiCount) {
                    checkRet = false;
                }
                if (checkRet) {
                    return checkRet;
                }
            }
            // Reaching this point means either no start passed or tmpkys was empty.
            return checkRet;
        }
        /// <summary>
        /// 判断 x41x 系四带单
        /// </summary>
        /// <param name="cardsStat"></param>
        /// <param name="cardkeys"></param>
        /// <param name="keyvalue"></param>
        /// <returns></returns>
        private static bool IsSiDaiDan(Dictionary<int, int> cardsStat, List<int> cardkeys, out int keyvalue) {
            // Four with singles needs exactly six cards and a rank of four or more as the key.
            // With two ranks, the other rank may hold one or two cards, which lets five big jokers
            // plus one card and 4444 55 through. With three ranks, the two others must hold one
            // card each, as in 4444 5 6, and any other number of ranks is refused.
            keyvalue = 0;
            if (cardkeys.Count < 2) {
                return false;
            }
            int totalCount = 0;
            foreach (int v in cardsStat.Values) {
                totalCount += v;
            }

            if (totalCount != 6) {//必须是6张
                return false;
            }

            foreach (var item in cardsStat) {
                if (item.Value >= 4) {
                    keyvalue = item.Key;
                }
            }

            if (cardsStat.Count == 2) {
                foreach (var item in cardsStat.Keys) {
                    // With no rank of four, the key stays 0, and a rank of three fails this test,
                    // as in 333 444.
                    if (item != keyvalue && cardsStat[item] != 2 && keyvalue != CARDKEYDW && cardsStat[item] != 1) {
                        return false; //另外一种牌必须是2张
                    }
                }
            } else if (cardsStat.Count == 3) {
                foreach (var item in cardsStat.Keys) {
                    if (item != keyvalue && cardsStat[item] != 1) {
                        return false; //另外的牌必须是1张
                    }
                }
            } else {
                return false;
            }

            if (keyvalue > 0) {
                return true;
            }

            return false;
        }
        /// <summary>
        /// 判断 x42x 系四带双 xxxx44 xxxx44_8
        /// </summary>
        /// <param name="cardsStat"></param>
        /// <param name="cardkeys"></param>
        /// <param name="keyvalue"></param>
        /// <returns></returns>
        private static bool IsSiDaiDui(Dictionary<int, int> cardsStat, List<int> cardkeys, out int keyvalue) {
            // Four with pairs needs eight cards over two or three ranks. If every rank holds four,
            // as in two separate fours such as 4444 9999, the key is the highest rank. Otherwise
            // the key is the rank holding four or more and each other rank must hold exactly two,
            // as in 4444 55 66.
            keyvalue = 0;
            if (cardkeys.Count != 2 && cardkeys.Count != 3) {
                return false;
            }
            //两队或者三对
            int totalCount = 0;
            foreach (int v in cardsStat.Values) {
                totalCount += v;
            }

            if (totalCount != 8) {//必须是8张
                return false;
            }
            bool isDuiZhaDai = true;
            foreach (var item in cardsStat) {
                if (item.Value != 4) {
                    isDuiZhaDai = false;
                    break;
                }
                // The loop stops at the first rank that is not a four, before recording it. Any
                // partial maximum it leaves is overwritten below when the pair layout is checked.
                if (item.Key > keyvalue) {
                    keyvalue = item.Key;
                }
            }
            if (isDuiZhaDai && keyvalue > 0) {
                return true;
            }
            // The pair layout: whichever rank has four or more becomes the key, and every other
            // rank must be a pair.
            foreach (var item in cardsStat) {
                if (item.Value >= 4) {
                    keyvalue = item.Key;
                }
            }
            foreach (var item in cardsStat.Keys) {
                if (item != keyvalue && cardsStat[item] != 2) {
                    return false; //另外一种牌必须是2张
                }
            }
            if (keyvalue > 0) {
                return true;
            }
            return false;
        }
        /// <summary>
        /// 找飞机列表
        /// </summary>
        /// <param name="cardsStat"></param>
        /// <param name="cardkeys"></param>
        /// <param name="cardvalue"></param>
        /// <param name="count"></param>
        /// <returns></returns>
        private static List<int> FindFeiji(Dictionary<int, int> cardsStat, List<int> cardkeys, int cardvalue, int count, bool withPair = false) {
            // Returns the lowest rank of every window of count adjacent ranks above cardvalue, in
            // cardkeys order, whose ranks each hold three or more cards (exactly three when
            // withPair is set). Windows are read by position, so cardkeys must be sorted and
            // distinct. Windows that start or end on 2 (15) are skipped, and callers reject
            // windows reaching the jokers with their maximum-above-A test.
            List<int> ret = new List<int>();
            if (count == 0) {
                return ret;
            }
            // With cardvalue 0 this refuses only lengths of 15 or more.
            if (cardvalue + count - 1 >= CARDKEYA) //顺子不能带大王
            {
                return ret;
            }
            for (int i = 0; i < cardkeys.Count; i++) {
                // The window counts as adjacent only when the key count - 1 places further on
                // equals the start plus count - 1.
                if (cardkeys[i] != CARDKEYE && cardkeys[i] > cardvalue
                    && i + count - 1 < cardkeys.Count
                    && cardkeys[i + count - 1] == cardkeys[i] + count - 1
                    && cardkeys[i + count - 1] != CARDKEYE) {
                    bool ok = true;
                    for (int j = i; j < i + count; j++) {
                        if (withPair) {
                            if (cardsStat[cardkeys[j]] == 3) continue;
                            else {
                                ok = false;
                                break;
                            }
                        } else if (cardsStat[cardkeys[j]] < 3) {
                            ok = false;
                            break;
                        }
                    }
                    if (ok) {
                        ret.Add(cardkeys[i]);
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// 根据权值数对层叠牌进行排序
        /// </summary>
        /// <param name="cardsDict"></param>
        /// <param name="cardsStat"></param>
        /// <param name="cardkeys"></param>
        /// <param name="cardvalue"></param>
        /// <returns></returns>
        public static List<List<int>> GetDanTipBySort(Dictionary<int, List<int>> cardsDict, Dictionary<int, int> cardsStat, List<int> cardkeys, int cardvalue) {
            // Builds single-card hints above cardvalue in a set order: lone singles outside good
            // straights, then a lone big joker, then one card of each plain pair, then cards from
            // straight segments that contain a bomb, loose triples, bomb-free straight segments,
            // pair runs and planes, and finally every bomb from GetAllZha. Everything after the
            // first loop goes through AddListToList, so a one-card list already offered is not
            // added again.
            List<List<int>> cardList = new List<List<int>>();

            List<int> hlszkeys = new List<int>();
            List<List<int>> bhlsz = new List<List<int>>();
            GetHeliShunziKeys(cardkeys, cardsDict, out bhlsz, out hlszkeys);
            List<bool> zhaStateList = new List<bool>();
            List<List<int>> shunziKeyListList = GetShunziKeyList(hlszkeys, cardsStat, out zhaStateList);

            List<int> ldkeys = new List<int>();
            GetLianduis(cardkeys, cardsDict, cardsStat, out ldkeys);
            List<int> fjkeys = new List<int>();
            GetFeijis(cardkeys, cardsDict, cardsStat, out fjkeys);
            bool iswangfire = CheckWangFire(cardsStat);

            //单张
            foreach (int key in cardkeys) {
                if (key > cardvalue) {
                    if (key != CARDKEYDW && cardsStat[key] == 1 && hlszkeys.IndexOf(key) == -1) {
                        List<int> addList1 = new List<int>();
                        addList1.Add(cardsDict[key][0]);
                        cardList.Add(addList1);
                    }
                }
            }

            // The big joker is offered only when the hand holds exactly one; two or more are kept
            // together as a joker bomb. The raw code 53 is added because jokers use their code as
            // their rank.
            if (!iswangfire) {
                List<int> addList1 = new List<int>();
                if (CARDKEYDW > cardvalue) {
                    if (cardsStat.ContainsKey(CARDKEYDW) && cardsStat[CARDKEYDW] != 2) {
                        addList1.Add(CARDKEYDW);
                        cardList.Add(addList1);
                    }
                }
            }
            //对子
            foreach (int key in cardkeys) {
                if (key > cardvalue && cardsStat[key] == 2 && key != CARDKEYDW) {
                    if (ldkeys.IndexOf(key) == -1 && hlszkeys.IndexOf(key) == -1) {
                        if (!iswangfire || key != CARDKEYDW) {
                            List<int> addList = new List<int>();
                            addList.Add(cardsDict[key][0]);
                            DDZWuWangZhaCardHelper.AddListToList(cardList, addList);
                        }
                    }
                }
            }

            //不带
            for (int i = 0; i < 3; i++) {
                for (int l = 0; l < shunziKeyListList.Count; l++) {
                    foreach (int key in shunziKeyListList[l]) {
                        if (key > cardvalue && cardsStat[key] == i + 1 && key != CARDKEYDW && zhaStateList[l]) {
                            List<int> addList = new List<int>();
                            addList.Add(cardsDict[key][0]);
                            DDZWuWangZhaCardHelper.AddListToList(cardList, addList);
                        }
                    }
                }
            }
            //3张取
            foreach (int key in cardkeys) {
                if (key > cardvalue && cardsStat[key] == 3 && key != CARDKEYDW) {
                    if (ldkeys.IndexOf(key) == -1 && fjkeys.IndexOf(key) == -1 && hlszkeys.IndexOf(key) == -1) {
                        List<int> addList = new List<int>();
                        addList.Add(cardsDict[key][0]);
                        DDZWuWangZhaCardHelper.AddListToList(cardList, addList);
                    }
                }
            }

            //不带
            for (int i = 0; i < 2; i++) {
                for (int l = 0; l < shunziKeyListList.Count; l++) {
                    foreach (int key in shunziKeyListList[l]) {
                        if (key > cardvalue && cardsStat[key] == i + 2 && key != CARDKEYDW && !zhaStateList[l]) {
                            List<int> addList = new List<int>();
                            addList.Add(cardsDict[key][0]);
                            DDZWuWangZhaCardHelper.AddListToList(cardList, addList);
                        }
                    }
                }
            }

            for (int l = 0; l < shunziKeyListList.Count; l++) {
                foreach (int key in shunziKeyListList[l]) {
                    if (key > cardvalue && cardsStat[key] == 1 && key != CARDKEYDW && !zhaStateList[l]) {
                        List<int> addList = new List<int>();
                        addList.Add(cardsDict[key][0]);
                        DDZWuWangZhaCardHelper.AddListToList(cardList, addList);
                    }
                }
            }

            // Pair runs are broken only after every straight option, first from their two-card
            // ranks and then from their three-card ranks.
            foreach (int key in ldkeys) {
                if (key > cardvalue && cardsStat[key] == 2 && key != CARDKEYDW) {
                    List<int> addList = new List<int>();
                    addList.Add(cardsDict[key][0]);
                    DDZWuWangZhaCardHelper.AddListToList(cardList, addList);
                }
            }
            foreach (int key in ldkeys) {
                if (key > cardvalue && cardsStat[key] == 3 && key != CARDKEYDW) {
                    List<int> addList = new List<int>();
                    addList.Add(cardsDict[key][0]);
                    DDZWuWangZhaCardHelper.AddListToList(cardList, addList);
                }
            }


            foreach (int key in cardkeys) {
                if (key > cardvalue && cardsStat[key] == 3 && key != CARDKEYDW && fjkeys.IndexOf(key) != -1) {
                    List<int> addList = new List<int>();
                    addList.Add(cardsDict[key][0]);
                    DDZWuWangZhaCardHelper.AddListToList(cardList, addList);
                }
            }
            // GetAllZha with an empty upcards list passes every bomb whose sort value is above 1,
            // so all bombs are appended whatever cardvalue is.
            List<List<int>> zhadanList = GetAllZha(cardkeys, cardsDict, cardsStat, new List<int>());
            foreach (List<int> item in zhadanList) {
                cardList.Add(item);
            }
            return cardList;
        }
        /// <summary>
        /// Finds every straight window of five or more adjacent ranks up to A, longest first. A
        /// window is a good straight (added to heliShunzi, with its ranks gathered in hlszkeys)
        /// when at least half its ranks, rounded up, hold a single card; otherwise its first-card
        /// list goes to bhlsz. Example: ranks 3 to 7 all single give 5 singles against the needed
        /// 3, a good straight; 33 44 55 6 7 gives 2 singles, short of 3, and lands in bhlsz.
        /// Shorter windows inside a longer one are reported too, so single ranks 3 to 8 give one
        /// six-card and two five-card straights.
        /// </summary>
        public static List<List<int>> GetHeliShunziKeys(List<int> cardKeys, Dictionary<int, List<int>> cardsDict, out List<List<int>> bhlsz, out List<int> hlszkeys, int cardvalue = 0) {
            List<List<int>> heliShunzi = new List<List<int>>();

            int startIndex = -1;
            int shunziCount = -1;

            bhlsz = new List<List<int>>();
            hlszkeys = new List<int>();
            for (int count = cardKeys.Count; count >= 5; count--) {
                if (cardvalue + count - 1 >= CARDKEYE) //顺子不能带2和王
                {
                    return heliShunzi;
                }
                for (int i = 0; i < cardKeys.Count; i++) {
                    if (cardKeys[i] > cardvalue
                        && i + count - 1 < cardKeys.Count
                        && cardKeys[i + count - 1] == cardKeys[i] + count - 1
                        && cardKeys[i] + count - 1 <= CARDKEYA) {
                        // Rounding up count / 2 needs 3 singles for five or six ranks and 4 for
                        // seven or eight.
                        int countMax = UnityEngine.Mathf.CeilToInt(count * 1f / 2f);
                        int countNow = 0;
                        for (int j = i; j < i + count; j++) {
                            if (cardsDict[cardKeys[j]].Count == 1) {
                                countNow++;
                            }
                        }
                        if (countNow >= countMax) {
                            startIndex = cardKeys[i];
                            shunziCount = count;
                            List<int> paixing = new List<int>();
                            for (int l = 0; l < shunziCount; l++) {
                                paixing.Add(cardsDict[startIndex + l][0]);
                                if (hlszkeys.IndexOf(cardKeys[i] + l) == -1) {
                                    hlszkeys.Add(cardKeys[i] + l);
                                }
                            }
                            heliShunzi.Add(paixing);
                        } else {
                            startIndex = cardKeys[i];
                            shunziCount = count;
                            List<int> paixing = new List<int>();
                            for (int l = 0; l < shunziCount; l++) {
                                paixing.Add(cardsDict[startIndex + l][0]);
                            }
                            bhlsz.Add(paixing);
                        }
                    }
                }
            }
            return heliShunzi;
        }
        /// <summary>
        /// Appends list unless addTo already holds a list of the same length with the same codes in
        /// the same order, and returns addTo itself. On an empty addTo the flag stays true and the
        /// list is added.
        /// </summary>
        public static List<List<int>> AddListToList(List<List<int>> addTo, List<int> list) {
            bool ishavesame = true; //判断是不是有相同的牌 没有就加入，有则  不加入
            foreach (List<int> item in addTo) {
                if (item.Count != list.Count) {
                    ishavesame = true;
                } else {
                    ishavesame = false;
                    bool ischeaking = true;
                    for (int i = 0; ischeaking && i < list.Count; i++) {
                        if (item[i] != list[i]) {
                            ishavesame = true;
                            break;
                        }
                    }
                    if (!ishavesame)  //一样就不再查找了
                    {
                        break;
                    }
                }

            }
            if (ishavesame) {
                addTo.Add(list);
            }
            return addTo;
        }

        /// <summary>
        /// Builds pair hints above cardvalue, two codes each, in this order: plain pairs outside
        /// pair runs and good straights, then pairs and the first two of triples from bomb-holding
        /// straight segments, then loose triples, then triples and pairs from bomb-free segments,
        /// then pair-run ranks with two and then three cards, then plane ranks, and finally all
        /// bombs. Later groups go through AddListToList, so a pair already offered in the same code
        /// order is not repeated.
        /// </summary>
        public static List<List<int>> GetDuiTipBySort(Dictionary<int, List<int>> cardsDict, Dictionary<int, int> cardsStat, List<int> cardkeys, int cardvalue) {
            List<List<int>> cardList = new List<List<int>>();
            List<int> hlszkeys = new List<int>();

            List<List<int>> bhlsz = new List<List<int>>();
            GetHeliShunziKeys(cardkeys, cardsDict, out bhlsz, out hlszkeys);

            List<bool> zhaStateList = new List<bool>();
            List<List<int>> shunziKeyListList = GetShunziKeyList(hlszkeys, cardsStat, out zhaStateList);

            List<int> ldkeys = new List<int>();
            GetLianduis(cardkeys, cardsDict, cardsStat, out ldkeys);
            List<int> fjkeys = new List<int>();
            GetFeijis(cardkeys, cardsDict, cardsStat, out fjkeys);

            bool iswangfire = CheckWangFire(cardsStat);
            //只计算对子
            foreach (int key in cardkeys) {
                if (key > cardvalue && cardsStat[key] == 2 && key != CARDKEYDW) {
                    if (ldkeys.IndexOf(key) == -1 && hlszkeys.IndexOf(key) == -1) {
                        if (!iswangfire || key != CARDKEYDW) {
                            List<int> addList = new List<int>();
                            addList.Add(cardsDict[key][0]);
                            addList.Add(cardsDict[key][1]);
                            cardList.Add(addList);
                        }
                    }
                }
            }

            //不带
            for (int l = 0; l < shunziKeyListList.Count; l++) {
                foreach (int key in shunziKeyListList[l]) {
                    if (key > cardvalue && cardsStat[key] == 2 && key != CARDKEYDW && zhaStateList[l]) {
                        List<int> addList = new List<int>();
                        addList.Add(cardsDict[key][0]);
                        addList.Add(cardsDict[key][1]);
                        DDZWuWangZhaCardHelper.AddListToList(cardList, addList);
                    }
                }
            }
            //不带
            for (int l = 0; l < shunziKeyListList.Count; l++) {
                foreach (int key in shunziKeyListList[l]) {
                    if (key > cardvalue && cardsStat[key] == 3 && key != CARDKEYDW && zhaStateList[l]) {
                        List<int> addList = new List<int>();
                        addList.Add(cardsDict[key][0]);
                        addList.Add(cardsDict[key][1]);
                        DDZWuWangZhaCardHelper.AddListToList(cardList, addList);
                    }
                }
            }


            // Loose triples, outside pair runs, planes and good straights, give up their first two
            // cards.
            foreach (int key in cardkeys) {
                if (key > cardvalue && cardsStat[key] == 3 && key != CARDKEYDW && ldkeys.IndexOf(key) == -1 && fjkeys.IndexOf(key) == -1 && hlszkeys.IndexOf(key) == -1) {
                    List<int> addList = new List<int>();
                    addList.Add(cardsDict[key][0]);
                    addList.Add(cardsDict[key][1]);
                    DDZWuWangZhaCardHelper.AddListToList(cardList, addList);
                }
            }

            //不带
            for (int l = 0; l < shunziKeyListList.Count; l++) {
                foreach (int key in shunziKeyListList[l]) {
                    if (key > cardvalue && cardsStat[key] == 3 && key != CARDKEYDW && !zhaStateList[l]) {
                        List<int> addList = new List<int>();
                        addList.Add(cardsDict[key][0]);
                        addList.Add(cardsDict[key][1]);
                        DDZWuWangZhaCardHelper.AddListToList(cardList, addList);
                    }
                }
            }
            for (int l = 0; l < shunziKeyListList.Count; l++) {
                foreach (int key in shunziKeyListList[l]) {
                    if (key > cardvalue && cardsStat[key] == 2 && key != CARDKEYDW && !zhaStateList[l]) {
                        List<int> addList = new List<int>();
                        addList.Add(cardsDict[key][0]);
                        addList.Add(cardsDict[key][1]);
                        DDZWuWangZhaCardHelper.AddListToList(cardList, addList);
                    }
                }
            }


            // Pair runs are broken only after every other source except planes.
            if (ldkeys.Count > 0) {
                foreach (int key in ldkeys) {
                    if (key > cardvalue && cardsStat[key] == 2 && key != CARDKEYDW) {
                        List<int> addList = new List<int>();
                        addList.Add(cardsDict[key][0]);
                        addList.Add(cardsDict[key][1]);
                        DDZWuWangZhaCardHelper.AddListToList(cardList, addList);
                    }
                }


                foreach (int key in ldkeys) {
                    if (key > cardvalue && cardsStat[key] == 3 && key != CARDKEYDW) {
                        List<int> addList = new List<int>();
                        addList.Add(cardsDict[key][0]);
                        addList.Add(cardsDict[key][1]);
                        DDZWuWangZhaCardHelper.AddListToList(cardList, addList);
                    }
                }
            }
            if (fjkeys.Count > 0) {
                foreach (int key in fjkeys) {
                    if (key > cardvalue && cardsStat[key] == 3 && key != CARDKEYDW) {
                        List<int> addList = new List<int>();
                        addList.Add(cardsDict[key][0]);
                        addList.Add(cardsDict[key][1]);
                        DDZWuWangZhaCardHelper.AddListToList(cardList, addList);
                    }
                }
            }
            List<List<int>> zhadanList = GetAllZha(cardkeys, cardsDict, cardsStat, new List<int>());
            foreach (List<int> item in zhadanList) {
                cardList.Add(item);
            }
            return cardList;
        }

        /// <summary>
        /// Builds bare-triple hints: every rank above cardvalue with exactly three cards, then all
        /// bombs, then the first three cards of each rank holding four or more. The big joker is
        /// excluded from both triple passes.
        /// </summary>
        public static List<List<int>> GetSanzhangTipBySort(Dictionary<int, List<int>> cardsDict, Dictionary<int, int> cardsStat, List<int> cardkeys, int cardvalue) {
            List<List<int>> cardList = new List<List<int>>();

            List<int> hlszkeys = new List<int>();
            List<List<int>> bhlsz = new List<List<int>>();
            GetHeliShunziKeys(cardkeys, cardsDict, out bhlsz, out hlszkeys);

            List<int> ldkeys = new List<int>();
            GetLianduis(cardkeys, cardsDict, cardsStat, out ldkeys);
            List<int> fjkeys = new List<int>();
            GetFeijis(cardkeys, cardsDict, cardsStat, out fjkeys);


            foreach (int key in cardkeys) {
                if (key != CARDKEYDW && key > cardvalue && cardsStat[key] == 3) {
                    List<int> addList = new List<int>();
                    addList.Add(cardsDict[key][0]);
                    addList.Add(cardsDict[key][1]);
                    addList.Add(cardsDict[key][2]);
                    cardList.Add(addList);
                }
            }

            //不带
            List<List<int>> zhadanList = GetAllZha(cardkeys, cardsDict, cardsStat, new List<int>());
            foreach (List<int> item in zhadanList) {
                cardList.Add(item);
            }

            // Fours are split into triples only after the bombs are listed, so whole bombs are
            // offered first.
            foreach (int key in cardkeys) {
                if (key != CARDKEYDW && cardsStat[key] >= 4 && key > cardvalue) {
                    List<int> addList = new List<int>();
                    addList.Add(cardsDict[key][0]);
                    addList.Add(cardsDict[key][1]);
                    addList.Add(cardsDict[key][2]);
                    DDZWuWangZhaCardHelper.AddListToList(cardList, addList);
                }
            }
            return cardList;
        }
        /// <summary>
        /// Builds triple-with-one hints. Each exact triple above cardvalue gets a kicker from
        /// choiceDanzhangForSandai, which returns at most one card, so each triple gives at most
        /// one hint. Then come all bombs, then, only if no triple found a kicker, a triple plus one
        /// card of a four, and last, three cards of each four plus a kicker.
        /// </summary>
        public static List<List<int>> GetSanDai1TipBySort(Dictionary<int, List<int>> cardsDict, Dictionary<int, int> cardsStat, List<int> cardkeys, int cardvalue) {

            List<List<int>> cardLLL = new List<List<int>>();

            //3带单
            foreach (int key in cardkeys) {
                if (key != CARDKEYDW && key > cardvalue && cardsStat[key] == 3) {
                    List<int> corruptionList1 = choiceDanzhangForSandai(cardsDict, cardsStat, cardkeys, key);
                    foreach (int addkey in corruptionList1) {
                        int daikeyvalue = GetCardKey(addkey);
                        // Guards against a kicker of the triple's own rank.
                        if (key != daikeyvalue) {
                            List<int> addList = new List<int>();
                            addList.Add(cardsDict[key][0]);
                            addList.Add(cardsDict[key][1]);
                            addList.Add(cardsDict[key][2]);
                            addList.Add(addkey);
                            cardLLL.Add(addList);
                        }
                    }
                }
            }


            // This is recorded before the bombs are appended, because afterwards the list count
            // can no longer show whether any triple found a kicker.
            bool hasNoAdd = cardLLL.Count == 0;
            List<List<int>> zhadanList = GetAllZha(cardkeys, cardsDict, cardsStat, new List<int>());
            foreach (List<int> item in zhadanList) {
                cardLLL.Add(item);
            }
            // The fallback pairs every qualifying triple with the first card of every four.
            if (hasNoAdd) {
                foreach (int key in cardkeys) {
                    if (key != CARDKEYDW && key > cardvalue && cardsStat[key] == 3) {
                        foreach (int key2 in cardkeys) {
                            if (key != key2 && cardsStat[key2] == 4) {
                                List<int> addList = new List<int>();
                                addList.Add(cardsDict[key][0]);
                                addList.Add(cardsDict[key][1]);
                                addList.Add(cardsDict[key][2]);
                                addList.Add(cardsDict[key2][0]); //直接拿一个来代替
                                cardLLL.Add(addList);
                            }
                        }
                    }
                }
            }


            //炸弹带单
            foreach (int key in cardkeys) {
                if (key != CARDKEYDW && cardsStat[key] == 4 && key > cardvalue) {
                    List<int> corruptionList1 = choiceDanzhangForSandai(cardsDict, cardsStat, cardkeys, key);
                    foreach (int addkey in corruptionList1) {
                        int daikeyvalue = GetCardKey(addkey);
                        if (key != daikeyvalue) {
                            List<int> addList = new List<int>();
                            addList.Add(cardsDict[key][0]);
                            addList.Add(cardsDict[key][1]);
                            addList.Add(cardsDict[key][2]);
                            addList.Add(addkey);
                            cardLLL.Add(addList);
                        }
                    }
                }
            }
            return cardLLL;
        }
        /// <summary>
        /// Follows the same order as GetSanDai1TipBySort with a two-card kicker from
        /// choiceDuiForSandai. Only the first kicker card's rank is checked, since each step of
        /// that helper takes both cards from one rank.
        /// </summary>
        public static List<List<int>> GetSanDai2TipBySort(Dictionary<int, List<int>> cardsDict, Dictionary<int, int> cardsStat, List<int> cardkeys, int cardvalue) {
            List<List<int>> cardLLL = new List<List<int>>();
            List<int> corruptionList1;

            //三带两张
            foreach (int key in cardkeys) {
                if (key != CARDKEYDW && key > cardvalue && cardsStat[key] == 3) {
                    corruptionList1 = choiceDuiForSandai(cardsDict, cardsStat, cardkeys, key);
                    if (corruptionList1.Count >= 2) {
                        int daikeyvalue = GetCardKey(corruptionList1[0]);
                        if (key != daikeyvalue) {
                            List<int> addList = new List<int>();
                            addList.Add(cardsDict[key][0]);
                            addList.Add(cardsDict[key][1]);
                            addList.Add(cardsDict[key][2]);
                            addList.Add(corruptionList1[0]);
                            addList.Add(corruptionList1[1]);
                            cardLLL.Add(addList);
                        }
                    }
                }
            }

            bool hasNoAdd = cardLLL.Count == 0;
            //不带
            List<List<int>> zhadanList = GetAllZha(cardkeys, cardsDict, cardsStat, new List<int>());
            foreach (List<int> item in zhadanList) {
                cardLLL.Add(item);
            }

            if (hasNoAdd) {
                foreach (int key in cardkeys) {
                    if (key != CARDKEYDW && key > cardvalue && cardsStat[key] == 3) {
                        foreach (int key2 in cardkeys) {
                            // Here any rank of four or more lends its first two cards as the pair.
                            if (key != key2 && cardsStat[key2] >= 4) {
                                List<int> addList = new List<int>();
                                addList.Add(cardsDict[key][0]);
                                addList.Add(cardsDict[key][1]);
                                addList.Add(cardsDict[key][2]);
                                addList.Add(cardsDict[key2][0]); //直接拿一个来代替
                                addList.Add(cardsDict[key2][1]); //直接拿一个来代替
                                cardLLL.Add(addList);
                            }
                        }
                    }
                }
            }

            //炸弹带双
            foreach (int key in cardkeys) {
                if (key != CARDKEYDW && cardsStat[key] >= 4 && key > cardvalue) {
                    corruptionList1 = choiceDuiForSandai(cardsDict, cardsStat, cardkeys, key);
                    if (corruptionList1.Count >= 2) {
                        int daikeyvalue = GetCardKey(corruptionList1[0]);
                        if (key != daikeyvalue) {
                            List<int> addList = new List<int>();
                            addList.Add(cardsDict[key][0]);
                            addList.Add(cardsDict[key][1]);
                            addList.Add(cardsDict[key][2]);
                            addList.Add(corruptionList1[0]);
                            addList.Add(corruptionList1[1]);
                            cardLLL.Add(addList);
                        }
                    }
                }
            }
            return cardLLL;
        }
        /// <summary>
        /// 单顺
        /// </summary>
        /// <param name="cardsDict"></param>
        /// <param name="cardsStat"></param>
        /// <param name="cardkeys"></param>
        /// <param name="cardvalue"></param>
        /// <param name="outcardcount"></param>
        /// <returns></returns>
        public static List<List<int>> GetDanShunTipBySort(Dictionary<int, List<int>> cardsDict, Dictionary<int, int> cardsStat, List<int> cardkeys, int cardvalue, int outcardcount) {
            List<List<int>> cardLLL = new List<List<int>>();

            List<int> hlszkeys = new List<int>();
            List<List<int>> bhlsz = new List<List<int>>();
            List<List<int>> heliShunzi = GetHeliShunziKeys(cardkeys, cardsDict, out bhlsz, out hlszkeys);

            List<int> ldkeys = new List<int>();
            GetLianduis(cardkeys, cardsDict, cardsStat, out ldkeys);
            List<int> fjkeys = new List<int>();
            GetFeijis(cardkeys, cardsDict, cardsStat, out fjkeys);


            for (int i = 0; i < heliShunzi.Count; i++) {
                if (heliShunzi[i].Count == outcardcount && GetCardKey(heliShunzi[i][0]) > cardvalue) {
                    cardLLL.Add(heliShunzi[i]);
                }
            }

            List<List<int>> zhadanList = GetAllZha(cardkeys, cardsDict, cardsStat, new List<int>());
            foreach (List<int> item in zhadanList) {
                cardLLL.Add(item);
            }

            // bhlsz windows come after the bombs, so breaking up pairs or triples for a straight
            // is the last choice.
            foreach (List<int> addList1 in bhlsz) {
                if (addList1.Count == outcardcount && GetCardKey(addList1[0]) > cardvalue) {
                    cardLLL.Add(addList1);
                }
            }

            return cardLLL;
        }
        /// <summary>
        /// 双顺
        /// </summary>
        /// <param name="cardsDict"></param>
        /// <param name="cardsStat"></param>
        /// <param name="cardkeys"></param>
        /// <param name="cardvalue"></param>
        /// <param name="outcardcount"></param>
        /// <returns></returns>
        public static List<List<int>> GetShuangShunTipBySort(Dictionary<int, List<int>> cardsDict, Dictionary<int, int> cardsStat, List<int> cardkeys, int cardvalue, int outcardcount) {
            List<List<int>> cardLLL = new List<List<int>>();
            List<int> hlszkeys = new List<int>();
            List<List<int>> bhlsz = new List<List<int>>();
            GetHeliShunziKeys(cardkeys, cardsDict, out bhlsz, out hlszkeys);

            List<int> ldkeys = new List<int>();
            GetLianduis(cardkeys, cardsDict, cardsStat, out ldkeys);
            List<int> fjkeys = new List<int>();
            GetFeijis(cardkeys, cardsDict, cardsStat, out fjkeys);

            //方便组合计算用，只用对子!
            List<List<int>> liandui222 = GetLianduisJust2(cardkeys, cardsDict, cardsStat);
            // Only runs of the requested length count; every sub-run is present in the list, so a
            // longer run still yields a match of the wanted size.
            if (liandui222.Count > 0) {
                for (int i = 0; i < liandui222.Count; i++) {
                    if (liandui222[i].Count == outcardcount && GetCardKey(liandui222[i][0]) > cardvalue) {
                        cardLLL.Add(liandui222[i]);
                    }
                }
            }
            //方便组合计算用，可以用带三的牌!
            List<List<int>> liandui232 = GetLianduisInclude3(cardkeys, cardsDict, cardsStat);
            if (liandui232.Count > 0) {
                for (int i = 0; i < liandui232.Count; i++) {
                    if (liandui232[i].Count == outcardcount && GetCardKey(liandui232[i][0]) > cardvalue) {
                        cardLLL.Add(liandui232[i]);
                    }
                }
            }

            //不带
            List<List<int>> zhadanList = GetAllZha(cardkeys, cardsDict, cardsStat, new List<int>());
            foreach (List<int> item in zhadanList) {
                cardLLL.Add(item);
            }


            // Runs through a rank of four come after the bombs, so a bomb is not broken for a pair
            // run while other options remain.
            List<List<int>> liandui242 = GetLianduisInclude4(cardkeys, cardsDict, cardsStat);
            if (liandui242.Count > 0) {
                for (int i = 0; i < liandui242.Count; i++) {
                    if (liandui242[i].Count == outcardcount && GetCardKey(liandui242[i][0]) > cardvalue) {
                        cardLLL.Add(liandui242[i]);
                    }
                }
            }
            return cardLLL;
        }
        /// <summary>
        /// 三顺
        /// </summary>
        /// <param name="cardsDict"></param>
        /// <param name="cardsStat"></param>
        /// <param name="cardkeys"></param>
        /// <param name="cardvalue"></param>
        /// <param name="outcardcount"></param>
        /// <returns></returns>
        public static List<List<int>> GetSanShunTipBySort(Dictionary<int, List<int>> cardsDict, Dictionary<int, int> cardsStat, List<int> cardkeys, int cardvalue, int outcardcount) {
            List<List<int>> cardLLL = new List<List<int>>();

            List<int> hlszkeys = new List<int>();
            List<List<int>> bhlsz = new List<List<int>>();
            GetHeliShunziKeys(cardkeys, cardsDict, out bhlsz, out hlszkeys);

            List<int> ldkeys = new List<int>();
            GetLianduis(cardkeys, cardsDict, cardsStat, out ldkeys);
            List<int> fjkeys = new List<int>();
            GetFeijis(cardkeys, cardsDict, cardsStat, out fjkeys);


            List<List<int>> fj232 = GetFeijisJust3(cardkeys, cardsDict, cardsStat);
            if (fj232.Count > 0) {
                //同花顺在外面
                for (int i = 0; i < fj232.Count; i++) {
                    // Example with outcardcount 6 and triples only at 5 and 6: the run [5,6] has
                    // no triple at 4 or 7, so it lands in this first group. With triples at 5, 6
                    // and 7, both two-rank runs touch a third triple and move to the second group.
                    if (fj232[i].Count == outcardcount && GetCardKey(fj232[i][0]) > cardvalue && GetFeijiKeyNum(cardsStat, GetCardKey(fj232[i][0]) - 1) != 3) {
                        // A triple of 2 just above the run's end does not push the run to the
                        // second group, since runs always stop below 15.
                        if (GetFeijiKeyNum(cardsStat, GetCardKey(fj232[i][fj232[i].Count - 1]) + 1) != 3 || GetCardKey(fj232[i][fj232[i].Count - 1]) + 1 == CARDKEYE) {
                            cardLLL.Add(fj232[i]);
                        }
                    }
                }
            }
            // The complement of the first pass: a triple directly below the start, or directly
            // above the end when that rank is not 2.
            if (fj232.Count > 0) {
                //同花顺在里面
                for (int i = 0; i < fj232.Count; i++) {
                    if (fj232[i].Count == outcardcount && GetCardKey(fj232[i][0]) > cardvalue) {
                        if (GetFeijiKeyNum(cardsStat, GetCardKey(fj232[i][0]) - 1) == 3 || (GetFeijiKeyNum(cardsStat, GetCardKey(fj232[i][fj232[i].Count - 1]) + 1) == 3 && GetCardKey(fj232[i][fj232[i].Count - 1]) + 1 != CARDKEYE)) {
                            cardLLL.Add(fj232[i]);
                        }
                    }
                }
            }

            List<List<int>> zhadanList = GetAllZha(cardkeys, cardsDict, cardsStat, new List<int>());
            foreach (List<int> item in zhadanList) {
                cardLLL.Add(item);
            }

            // Runs that take three cards of a four are offered only after all bombs.
            List<List<int>> fj242 = GetFeijisInclude4(cardkeys, cardsDict, cardsStat);
            if (fj242.Count > 0) {
                for (int i = 0; i < fj242.Count; i++) {
                    if (fj242[i].Count == outcardcount && GetCardKey(fj242[i][0]) > cardvalue) {
                        cardLLL.Add(fj242[i]);
                    }
                }
            }

            return cardLLL;
        }
        /// <summary>
        /// Builds plane-with-singles hints. The kicker count is outcardcount / 4, so 8 cards mean a
        /// two-triple run (6 cards) and two singles. Runs follow the same border-free, bordered,
        /// then four-using order as GetSanShunTipBySort. Each run gets its kickers from
        /// choiceDanzhangForFeiji, and a hint is kept only when exactly danCount kickers come back
        /// and none of them is a card of the run.
        /// </summary>
        public static List<List<int>> GetFeijiDaiDanTipBySort(Dictionary<int, List<int>> cardsDict, Dictionary<int, int> cardsStat, List<int> cardkeys, int cardvalue, int outcardcount) {
            List<List<int>> cardLLL = new List<List<int>>();
            int danCount = outcardcount / 4;
            List<int> danList = new List<int>();

            List<List<int>> fj232 = GetFeijisJust3(cardkeys, cardsDict, cardsStat);

            if (fj232.Count > 0) {
                //同花顺在外面
                for (int i = 0; i < fj232.Count; i++) {
                    if (fj232[i].Count + danCount == outcardcount && GetCardKey(fj232[i][0]) > cardvalue && GetFeijiKeyNum(cardsStat, GetCardKey(fj232[i][0]) - 1) != 3) {
                        if (GetFeijiKeyNum(cardsStat, GetCardKey(fj232[i][fj232[i].Count - 1]) + 1) != 3 || GetCardKey(fj232[i][fj232[i].Count - 1]) + 1 == CARDKEYE) {
                            List<int> addList1231 = new List<int>();
                            // A fresh kicker choice is made for every run, since it depends on
                            // which ranks the run removes.
                            danList = choiceDanzhangForFeiji(cardsDict, cardsStat, cardkeys, fj232[i]);
                            if (danList.Count == danCount) {
                                bool ishave231 = false;
                                // Run codes are copied into the hint while the overlap check runs;
                                // when a code overlaps, the partial list is discarded.
                                foreach (int val in fj232[i]) {
                                    addList1231.Add(val);
                                    if (danList.IndexOf(val) != -1) {
                                        ishave231 = true;
                                        break;
                                    }
                                }
                                if (!ishave231) {
                                    foreach (int val1231 in danList) {
                                        addList1231.Add(val1231);
                                    }
                                    cardLLL.Add(addList1231);
                                }
                            }
                        }
                    }
                }
            }
            if (fj232.Count > 0) {
                //同花顺在里面
                for (int i = 0; i < fj232.Count; i++) {
                    if (fj232[i].Count + danCount == outcardcount && GetCardKey(fj232[i][0]) > cardvalue) {
                        if (GetFeijiKeyNum(cardsStat, GetCardKey(fj232[i][0]) - 1) == 3 || (GetFeijiKeyNum(cardsStat, GetCardKey(fj232[i][fj232[i].Count - 1]) + 1) == 3 && GetCardKey(fj232[i][fj232[i].Count - 1]) + 1 != CARDKEYE)) {
                            List<int> addList1231 = new List<int>();
                            danList = choiceDanzhangForFeiji(cardsDict, cardsStat, cardkeys, fj232[i]);
                            if (danList.Count == danCount) {
                                bool ishave231 = false;
                                foreach (int val in fj232[i]) {
                                    addList1231.Add(val);
                                    if (danList.IndexOf(val) != -1) {
                                        ishave231 = true;
                                        break;
                                    }
                                }
                                if (!ishave231) {
                                    foreach (int val1231 in danList) {
                                        addList1231.Add(val1231);
                                    }
                                    cardLLL.Add(addList1231);
                                }
                            }
                        }
                    }
                }
            }


            List<List<int>> zhadanList = GetAllZha(cardkeys, cardsDict, cardsStat, new List<int>());
            foreach (List<int> item in zhadanList) {
                cardLLL.Add(item);
            }

            List<List<int>> fj242 = GetFeijisInclude4(cardkeys, cardsDict, cardsStat);
            if (fj242.Count > 0) {
                for (int i = 0; i < fj242.Count; i++) {
                    if (fj242[i].Count + danCount == outcardcount && GetCardKey(fj242[i][0]) > cardvalue) {
                        List<int> addList1241 = new List<int>();
                        danList = choiceDanzhangForFeiji(cardsDict, cardsStat, cardkeys, fj242[i]);
                        if (danList.Count == danCount) {
                            bool ishave241 = false;
                            foreach (int val in fj242[i]) {
                                addList1241.Add(val);
                                if (danList.IndexOf(val) != -1) {
                                    ishave241 = true;
                                    break;
                                }
                            }
                            if (!ishave241) {
                                foreach (int val1241 in danList) {
                                    addList1241.Add(val1241);
                                }
                                cardLLL.Add(addList1241);
                            }
                        }
                    }
                }
            }
            return cardLLL;
        }
        /// <summary>
        /// Builds plane-with-pairs hints. danCount = outcardcount / 5 is both the number of triples
        /// and the number of pairs, so 10 cards mean a six-card run and four kicker cards from
        /// choiceDuiForFeiji. Ordering and overlap checks follow GetFeijiDaiDanTipBySort.
        /// </summary>
        public static List<List<int>> GetFeijiDaiDuiTipBySort(Dictionary<int, List<int>> cardsDict, Dictionary<int, int> cardsStat, List<int> cardkeys, int cardvalue, int outcardcount) {
            List<List<int>> cardLLL = new List<List<int>>();
            // Example: outcardcount 15 gives danCount 3, a nine-card run and six kicker cards.
            int danCount = outcardcount / 5;
            List<int> danList = new List<int>();

            List<List<int>> fj232 = GetFeijisJust3(cardkeys, cardsDict, cardsStat);

            if (fj232.Count > 0) {
                //同花顺在外面
                for (int i = 0; i < fj232.Count; i++) {
                    if (fj232[i].Count + danCount * 2 == outcardcount && GetCardKey(fj232[i][0]) > cardvalue && GetFeijiKeyNum(cardsStat, GetCardKey(fj232[i][0]) - 1) != 3) {
                        if (GetFeijiKeyNum(cardsStat, GetCardKey(fj232[i][fj232[i].Count - 1]) + 1) != 3 || GetCardKey(fj232[i][fj232[i].Count - 1]) + 1 == CARDKEYE) {
                            List<int> addList231 = new List<int>();
                            danList = choiceDuiForFeiji(cardsDict, cardsStat, cardkeys, fj232[i]);
                            if (danList.Count == danCount * 2) {
                                bool ishave231 = false;
                                foreach (int val in fj232[i]) {
                                    addList231.Add(val);
                                    if (danList.IndexOf(val) != -1) {
                                        ishave231 = true;
                                        break;
                                    }
                                }
                                if (!ishave231) {
                                    foreach (int val1231 in danList) {
                                        addList231.Add(val1231);
                                    }
                                    cardLLL.Add(addList231);
                                }
                            }
                        }
                    }
                }
            }
            if (fj232.Count > 0) {
                //同花顺在里面
                for (int i = 0; i < fj232.Count; i++) {
                    if (fj232[i].Count + danCount * 2 == outcardcount && GetCardKey(fj232[i][0]) > cardvalue) {
                        if (GetFeijiKeyNum(cardsStat, GetCardKey(fj232[i][0]) - 1) == 3 || (GetFeijiKeyNum(cardsStat, GetCardKey(fj232[i][fj232[i].Count - 1]) + 1) == 3 && GetCardKey(fj232[i][fj232[i].Count - 1]) + 1 != CARDKEYE)) {
                            List<int> addList231 = new List<int>();
                            danList = choiceDuiForFeiji(cardsDict, cardsStat, cardkeys, fj232[i]);
                            if (danList.Count == danCount * 2) {
                                bool ishave231 = false;
                                foreach (int val in fj232[i]) {
                                    // Here the overlap check runs before a code is copied; either
                                    // way, an overlapping hint is discarded.
                                    if (danList.IndexOf(val) != -1) {
                                        ishave231 = true;
                                        break;
                                    }
                                    addList231.Add(val);
                                }
                                if (!ishave231) {
                                    foreach (int val1231 in danList) {
                                        addList231.Add(val1231);
                                    }
                                    cardLLL.Add(addList231);
                                }
                            }
                        }
                    }
                }
            }


            List<List<int>> zhadanList = GetAllZha(cardkeys, cardsDict, cardsStat, new List<int>());
            foreach (List<int> item in zhadanList) {
                cardLLL.Add(item);
            }

            List<List<int>> fj242 = GetFeijisInclude4(cardkeys, cardsDict, cardsStat);
            if (fj242.Count > 0) {
                for (int i = 0; i < fj242.Count; i++) {
                    if (fj242[i].Count + danCount * 2 == outcardcount && GetCardKey(fj242[i][0]) > cardvalue) {
                        List<int> addList1241 = new List<int>();
                        danList = choiceDuiForFeiji(cardsDict, cardsStat, cardkeys, fj242[i]);
                        if (danList.Count == danCount * 2) {
                            bool ishave241 = false;
                            foreach (int val in fj242[i]) {
                                if (danList.IndexOf(val) != -1) {
                                    ishave241 = true;
                                    break;
                                }
                                addList1241.Add(val);
                            }
                            if (!ishave241) {
                                foreach (int val1241 in danList) {
                                    addList1241.Add(val1241);
                                }
                                cardLLL.Add(addList1241);
                            }
                        }
                    }
                }
            }
            return cardLLL;
        }






        /// <summary>
        /// Builds four-with-two hints. Each exact four above cardvalue, jokers excluded, gets two
        /// kicker cards from choiceDanzhangForSidai, either two singles or both cards of one pair.
        /// All bombs follow.
        /// </summary>
        public static List<List<int>> GetSiDai2danTipBySort(Dictionary<int, List<int>> cardsDict, Dictionary<int, int> cardsStat, List<int> cardkeys, int cardvalue) {
            List<List<int>> cardLLL = new List<List<int>>();
            List<int> corruptionList1 = new List<int>();
            //四带二
            foreach (int key in cardkeys) {
                if (key != CARDKEYDW && cardsStat[key] == 4 && key > cardvalue) {
                    corruptionList1 = choiceDanzhangForSidai(cardsDict, cardsStat, cardkeys, key);
                    if (corruptionList1.Count >= 2) {
                        int daikeyvalue1 = GetCardKey(corruptionList1[0]);
                        int daikeyvalue2 = GetCardKey(corruptionList1[1]);
                        // Neither kicker may share the four's rank.
                        if (key != daikeyvalue1 && key != daikeyvalue2) {
                            List<int> addList = new List<int>();
                            addList.Add(cardsDict[key][0]);
                            addList.Add(cardsDict[key][1]);
                            addList.Add(cardsDict[key][2]);
                            addList.Add(cardsDict[key][3]);
                            addList.Add(corruptionList1[0]);
                            addList.Add(corruptionList1[1]);
                            cardLLL.Add(addList);
                        }
                    }
                }
            }



            List<List<int>> zhadanList = GetAllZha(cardkeys, cardsDict, cardsStat, new List<int>());
            foreach (List<int> item in zhadanList) {
                cardLLL.Add(item);
            }
            return cardLLL;
        }
        /// <summary>
        /// Builds four-with-two-pairs hints. choiceDuiForSidaiOrSidai with isSandai false takes the
        /// four out and returns up to four cards, two at a time, so the list is built pair by pair.
        /// </summary>
        public static List<List<int>> GetSiDai2duiTipBySort(Dictionary<int, List<int>> cardsDict, Dictionary<int, int> cardsStat, List<int> cardkeys, int cardvalue) {
            List<List<int>> cardLLL = new List<List<int>>();
            List<int> corruptionList1 = new List<int>();
            //四带二对
            foreach (int key in cardkeys) {
                if (key != CARDKEYDW && cardsStat[key] == 4 && key > cardvalue) {
                    corruptionList1 = choiceDuiForSidaiOrSidai(cardsDict, cardsStat, cardkeys, key, false);
                    if (corruptionList1.Count >= 4) {
                        int daikeyvalue1 = GetCardKey(corruptionList1[0]);
                        // Indexes 0 and 2 hold the first card of each pair taken, so both pair
                        // ranks are checked against the four.
                        int daikeyvalue2 = GetCardKey(corruptionList1[2]);
                        if (key != daikeyvalue1 && key != daikeyvalue2) {
                            List<int> addList = new List<int>();
                            addList.Add(cardsDict[key][0]);
                            addList.Add(cardsDict[key][1]);
                            addList.Add(cardsDict[key][2]);
                            addList.Add(cardsDict[key][3]);
                            addList.Add(corruptionList1[0]);
                            addList.Add(corruptionList1[1]);
                            addList.Add(corruptionList1[2]);
                            addList.Add(corruptionList1[3]);
                            cardLLL.Add(addList);
                        }
                    }
                }
            }

            List<List<int>> zhadanList = GetAllZha(cardkeys, cardsDict, cardsStat, new List<int>());
            foreach (List<int> item in zhadanList) {
                cardLLL.Add(item);
            }
            return cardLLL;
        }




        #region
        /// <summary>
        /// Splits hlszkeys into segments of consecutive values, following list order, and flags a
        /// segment in zhaStateList when any of its ranks holds four or more cards.
        /// [3,4,5,6,7,9,10,11,12,13] gives segments [3..7] and [9..13]. Because the cut follows
        /// list order, a lower value appended after higher ones starts a new segment, e.g.
        /// [4,5,6,7,8,3] gives [4..8] and [3]. An empty hlszkeys gives two empty lists.
        /// </summary>
        public static List<List<int>> GetShunziKeyList(List<int> hlszkeys, Dictionary<int, int> cardsStat, out List<bool> zhaStateList) {
            List<List<int>> shunziKeyList = new List<List<int>>();
            zhaStateList = new List<bool>();
            int lastKey = -2;
            List<int> shunziKeyNow = new List<int>();
            for (int i = 0; i < hlszkeys.Count; i++) {
                int val = hlszkeys[i];

                // A gap, or a value that does not follow the last one, closes the current segment.
                if (i != 0 && val != lastKey + 1) {
                    shunziKeyList.Add(shunziKeyNow);
                    shunziKeyNow = new List<int>();
                }

                if (shunziKeyNow != null) {
                    shunziKeyNow.Add(val);
                    lastKey = val;
                }
                if (i == hlszkeys.Count - 1) {
                    shunziKeyList.Add(shunziKeyNow);
                }
            }
            // One flag per segment, at the same index as the segment.
            for (int i = 0; i < shunziKeyList.Count; i++) {
                zhaStateList.Add(false);
                foreach (int item in shunziKeyList[i]) {
                    if (cardsStat[item] >= 4) {
                        zhaStateList[i] = true;
                    }
                }
            }
            return shunziKeyList;
        }

        /// <summary>
        /// Finds pair runs over ranks with two or more cards (the big joker excluded), using
        /// windows of three or more adjacent ranks that end below 2, longest first from each start.
        /// Each run lists the first two codes per rank, and ldkeys collects every rank that sits in
        /// any run. Example: pairs at 3, 4, 5 and 6 give runs 3–6, 3–5 and 4–6, and ldkeys
        /// [3,4,5,6]. Contiguity is tested by position, so cardKeys must be ascending.
        /// </summary>
        public static List<List<int>> GetLianduis(List<int> cardKeys, Dictionary<int, List<int>> cardsDict, Dictionary<int, int> cardsStat, out List<int> ldkeys) {
            ldkeys = new List<int>();
            List<int> zhuyaoKeys = new List<int>();
            List<List<int>> cardList = new List<List<int>>();
            for (int i = 0; i < cardKeys.Count; i++) {
                if (cardsStat[cardKeys[i]] >= 2 && cardKeys[i] != CARDKEYDW) {
                    zhuyaoKeys.Add(cardKeys[i]);
                }
            }
            for (int i = 0; i < zhuyaoKeys.Count; i++) {
                // Every length from the longest down to 3 is tried at each start, so sub-runs are
                // reported too.
                for (int lianxuCount = zhuyaoKeys.Count; lianxuCount >= 3; lianxuCount--) {
                    if (zhuyaoKeys[i] + lianxuCount - 1 < CARDKEYE
                        && i + lianxuCount - 1 < zhuyaoKeys.Count
                        && zhuyaoKeys[i + lianxuCount - 1] == zhuyaoKeys[i] + lianxuCount - 1) {
                        List<int> addToList = new List<int>();
                        for (int j = 0; j < lianxuCount; j++) {
                            addToList.Add(cardsDict[zhuyaoKeys[i] + j][0]);
                            addToList.Add(cardsDict[zhuyaoKeys[i] + j][1]);
                            if (ldkeys.IndexOf(zhuyaoKeys[i] + j) == -1) {
                                ldkeys.Add(zhuyaoKeys[i] + j);
                            }
                        }
                        cardList.Add(addToList);
                    }
                }
            }

            return cardList;
        }

        /// <summary>
        /// The same search for triple runs: ranks with three or more cards and windows of two or
        /// more. fjkeys collects every rank in any run. Joker keys never qualify, because their
        /// windows end far above 15.
        /// </summary>
        public static List<List<int>> GetFeijis(List<int> cardKeys, Dictionary<int, List<int>> cardsDict, Dictionary<int, int> cardsStat, out List<int> fjkeys) {
            fjkeys = new List<int>();
            List<int> zhuyaoKeys = new List<int>();
            List<List<int>> cardList = new List<List<int>>();
            for (int i = 0; i < cardKeys.Count; i++) {
                if (cardsStat[cardKeys[i]] >= 3) {
                    zhuyaoKeys.Add(cardKeys[i]);
                }

            }
            for (int i = 0; i < zhuyaoKeys.Count; i++) {
                for (int lianxuCount = zhuyaoKeys.Count; lianxuCount >= 2; lianxuCount--) {
                    // Example: triples at 7, 8 and 9 give runs 7–9, 7–8 and 8–9, and fjkeys
                    // [7,8,9].
                    if (zhuyaoKeys[i] + lianxuCount - 1 < CARDKEYE
                        && i + lianxuCount - 1 < zhuyaoKeys.Count
                        && zhuyaoKeys[i + lianxuCount - 1] == zhuyaoKeys[i] + lianxuCount - 1) {
                        List<int> addToList = new List<int>();
                        for (int j = 0; j < lianxuCount; j++) {
                            addToList.Add(cardsDict[zhuyaoKeys[i] + j][0]);
                            addToList.Add(cardsDict[zhuyaoKeys[i] + j][1]);
                            addToList.Add(cardsDict[zhuyaoKeys[i] + j][2]);
                            if (fjkeys.IndexOf(zhuyaoKeys[i] + j) == -1) {
                                fjkeys.Add(zhuyaoKeys[i] + j);
                            }
                        }
                        cardList.Add(addToList);
                    }
                }
            }
            return cardList;
        }
        #endregion

        /// <summary>
        /// 检测是否为王炸
        /// </summary>
        /// <param name="cardsStat"></param>
        /// <returns></returns>
        public static bool CheckWangFire(Dictionary<int, int> cardsStat) {
            // Counts only code 53. A hand with one big joker and one small joker is not flagged.
            int wang = 0;
            if (cardsStat.ContainsKey(CARDKEYDW)) {
                wang = cardsStat[CARDKEYDW];
            }
            return wang > 1;
        }

        /// <summary>
        /// 获取所有能压过upcards的炸弹列表
        /// </summary>
        public static List<List<int>> GetAllZha(List<int> cardKeys, Dictionary<int, List<int>> cardsDict, Dictionary<int, int> cardsStat, List<int> upcards) {
            // upcards sets the threshold. The hint builders pass an empty list, whose sort value
            // of 1 lets every real bomb through.
            return GetZhaTipsNew(cardKeys, cardsDict, cardsStat, upcards);
        }
        /// <summary>
        /// Lists the hand's bombs that beat upcards, weakest first. Ranks with four or more cards
        /// are grouped greedily into the longest adjacent runs, leftover fours stand alone, all big
        /// jokers form one group, and each group is kept only if its GetCardSortValue exceeds that
        /// of upcards. The sort values place a four (about 4400) below two big jokers (5000), then
        /// a two-bomb run (6000 + rank), three big jokers (10000), a three-bomb run (12400 + rank),
        /// four big jokers (12550) and so on.
        /// </summary>
        public static List<List<int>> GetZhaTipsNew(List<int> cardKeys, Dictionary<int, List<int>> cardsDict, Dictionary<int, int> cardsStat, List<int> upcards) {
            int BOMBCOUNT = 4;
            List<List<int>> normalBanList = new List<List<int>>();
            List<List<int>> bombTemp = new List<List<int>>();
            List<int> bombKeysTemp = new List<int>();
            List<List<int>> endTemp = new List<List<int>>();
            List<int> tmpllln = new List<int>();
            Dictionary<int, List<int>> upcardsDict = new Dictionary<int, List<int>>();
            Dictionary<int, int> upcardStat = new Dictionary<int, int>();
            List<int> upcardkeys = new List<int>();
            // Only upcardStat is used: GetCardSortValue reads the count of upcards' leading rank
            // from it.
            GetCardsInfo(upcards, out upcardsDict, out upcardStat, out upcardkeys);
            int upcardsvalue = GetCardSortValue(upcards, upcardStat);
            int cardsvalue = 0;


            for (int i = 0; i < cardKeys.Count; i++) {
                int key = cardKeys[i];
                // Big jokers are kept out of the rank bombs and gathered as raw codes in tmpllln.
                if (cardsStat[key] >= BOMBCOUNT && key != CARDKEYDW) {
                    bombKeysTemp.Add(key);
                }
                if (key == CARDKEYDW) {
                    foreach (int item in cardsDict[key]) {
                        tmpllln.Add(item);
                    }
                }
            }

            bombKeysTemp.Sort();

            int lastbomb = -1;
            List<int> tmp2 = GameUtils.Clone(bombKeysTemp);
            // Runs are found greedily: from each start the longest run is tried first, and
            // lastbomb keeps later starts out of ranks already used. Example: bomb ranks 5, 6, 7
            // and 9 give the run 5–7, 6 and 7 are skipped as starts, and 9 stays in tmp2 as a
            // single bomb.
            for (int i = 0; i < bombKeysTemp.Count; i++) {
                for (int count = bombKeysTemp.Count; count >= 2; count--) {
                    if (bombKeysTemp[i] + count - 1 < CARDKEYE && bombKeysTemp[i] > lastbomb
                        && i + count - 1 < bombKeysTemp.Count
                        && bombKeysTemp[i + count - 1] == bombKeysTemp[i] + count - 1) {
                        lastbomb = bombKeysTemp[i + count - 1];

                        List<int> corruption = new List<int>();
                        for (int j = 0; j < count; j++) {
                            foreach (int item in cardsDict[bombKeysTemp[i] + j]) {
                                corruption.Add(item);
                            }
                            tmp2.Remove(bombKeysTemp[i] + j);
                        }
                        bombTemp.Add(corruption);
                    }
                }
            }
            // The final OrderBy sorts everything again by the same value, so this order matters
            // only among equal values.
            bombTemp.Sort(delegate (List<int> a, List<int> b) {
                int one = GetCardSortValue(a, cardsStat);
                int two = GetCardSortValue(b, cardsStat);
                return one - two;
            });

            foreach (int key in tmp2) {
                List<int> corruption = new List<int>();
                foreach (int item in cardsDict[key]) {
                    corruption.Add(item);
                }
                normalBanList.Add(corruption);
            }
            AddMiddleCorruptionToEnd(normalBanList, endTemp, cardsStat, upcardsvalue);
            // With no big jokers, tmpllln is empty and scores 1, and a single big joker also
            // scores 1. Since upcardsvalue is at least 1, neither is ever added.
            cardsvalue = GetCardSortValue(tmpllln, cardsStat);
            if (upcardsvalue < cardsvalue) {
                endTemp.Add(tmpllln);
            }


            AddMiddleCorruptionToEnd(bombTemp, endTemp, cardsStat, upcardsvalue);
            // Single fours, the joker group and runs end up in one list ordered by rising sort
            // value.
            endTemp = System.Linq.Enumerable.ToList(endTemp.OrderBy(sublist => GetCardSortValue(sublist, cardsStat)));

            return endTemp;
        }
        /// <summary>
        /// Appends each group whose sort value beats upcardsvalue, unless endTemp already holds it
        /// in the same order.
        /// </summary>
        private static void AddMiddleCorruptionToEnd(List<List<int>> bombList, List<List<int>> endTemp, Dictionary<int, int> cardsStat, int upcardsvalue) {
            foreach (List<int> blist in bombList) {
                int cardsvalue = GetCardSortValue(blist, cardsStat);
                if (upcardsvalue < cardsvalue) {
                    if (!IsValuePresent(endTemp, blist)) {
                        endTemp.Add(blist);
                    }
                }
            }
        }
        /// <summary>
        /// The match is order-sensitive through SequenceEqual, so the same cards in another order
        /// count as different.
        /// </summary>
        public static bool IsValuePresent(List<List<int>> lists, List<int> content) {
            foreach (List<int> list in lists) {
                if (list.SequenceEqual(content)) {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Takes raw card codes, groups them, and returns the bomb groups. Runs of adjacent fours
        /// come first, each sorted so codes with code % 13 equal to 0 (rank A) lead and the rest
        /// follow by descending code. Then come the lone fours and the big-joker group, each in
        /// descending code order.
        /// </summary>
        public static List<List<int>> CheckBomb(List<int> cardKeys) {
            int BOMBCOUNT = 4;
            List<List<int>> cardsList = new List<List<int>>();
            Dictionary<int, List<int>> cardsDict = new Dictionary<int, List<int>>();
            Dictionary<int, int> cardsStat = new Dictionary<int, int>();
            List<int> cardKeysList = new List<int>();
            GetCardsInfo(cardKeys, out cardsDict, out cardsStat, out cardKeysList);
            List<int> bombKeysTemp = new List<int>();

            for (int i = 0; i < cardKeysList.Count; i++) {
                int key = cardKeysList[i];
                if (cardsStat[key] >= BOMBCOUNT) {
                    bombKeysTemp.Add(key);
                }
                // Two or more big jokers count as a bomb key. Its run window would end far above
                // 15, so it always lands among the lone groups.
                if (key == CARDKEYDW && cardsStat[CARDKEYDW] >= 2) {
                    bombKeysTemp.Add(key);
                }

            }

            bombKeysTemp.Sort();

            List<int> tmp2 = GameUtils.Clone(bombKeysTemp);
            for (int i = 0; i < bombKeysTemp.Count; i++) {
                for (int count = bombKeysTemp.Count; count >= 2; count--) {
                    if (bombKeysTemp[i] + count - 1 < CARDKEYE && i + count - 1 < bombKeysTemp.Count && bombKeysTemp[i + count - 1] == bombKeysTemp[i] + count - 1) {
                        List<int> corruption = new List<int>();
                        for (int j = 0; j < count; j++) {
                            foreach (int item in cardsDict[bombKeysTemp[i] + j]) {
                                corruption.Add(item);
                            }
                            tmp2.Remove(bombKeysTemp[i] + j);
                        }
                        // Adding 100 lifts the A codes (0, 13, 26, 39) above every other code
                        // before the descending comparison.
                        corruption.Sort((a, b) => {
                            if (a % 13 == 0) {
                                a += 100;
                            }
                            if (b % 13 == 0) {
                                b += 100;
                            }
                            return b - a;
                        });
                        cardsList.Add(corruption);
                        // Jumps past the run just taken, so greedy runs never overlap.
                        i = i + count - 1;
                        break;
                    }
                }
            }
            // Leftover keys come out in ascending rank order, since bombKeysTemp was sorted before
            // tmp2 was taken from it.
            foreach (int key in tmp2) {
                List<int> corruption = new List<int>();
                foreach (int item in cardsDict[key]) {
                    corruption.Add(item);
                }
                corruption.Sort((a, b) => {
                    return b.CompareTo(a);
                });
                cardsList.Add(corruption);
            }
            return cardsList;
        }

        /// <summary>
        /// Picks one kicker card for a triple of rank _exceptCard, in this priority: a lone single
        /// outside good straights, a lone big joker, one card of a plain pair, then cards from
        /// bomb-holding straight segments, loose triples, bomb-free segments, pair runs and planes.
        /// It returns a list of at most one code, empty when nothing fits or the rank has fewer
        /// than three cards. The work is done on the values GameUtils.Clone returns for the three
        /// inputs.
        /// </summary>
        public static List<int> choiceDanzhangForSandai(Dictionary<int, List<int>> _cardsDict, Dictionary<int, int> _cardsStat, List<int> _cardkeys, int _exceptCard) {
            List<int> danList = new List<int>();
            Dictionary<int, List<int>> cardsDict = GameUtils.Clone(_cardsDict);
            Dictionary<int, int> cardsStat = GameUtils.Clone(_cardsStat);
            List<int> cardkeys = GameUtils.Clone(_cardkeys);
            if (cardsStat[_exceptCard] < 3) {
                return danList;
            }
            // Taking the triple out first means the straight, pair-run and plane searches below
            // see the hand as it would be after the play. A fourth card of that rank stays in, but
            // every loop skips key == _exceptCard.
            cardsStat[_exceptCard] -= 3;
            if (cardsStat[_exceptCard] == 0) {
                cardsDict.Remove(_exceptCard);
                cardkeys.Remove(_exceptCard);
            } else {
                cardsDict[_exceptCard].RemoveRange(0, 3);
            }

            List<int> hlszkeys = new List<int>();
            List<List<int>> bhlsz = new List<List<int>>();
            GetHeliShunziKeys(cardkeys, cardsDict, out bhlsz, out hlszkeys);

            List<bool> zhaStateList = new List<bool>();
            List<List<int>> shunziKeyListList = GetShunziKeyList(hlszkeys, cardsStat, out zhaStateList);

            List<int> ldkeys = new List<int>();
            GetLianduis(cardkeys, cardsDict, cardsStat, out ldkeys);
            List<int> fjkeys = new List<int>();
            GetFeijis(cardkeys, cardsDict, cardsStat, out fjkeys);
            bool iswangfire = CheckWangFire(cardsStat);



            // The first match returns at once, so the loop order below is the whole priority.
            foreach (int key in cardkeys) {
                if (key != _exceptCard && key != CARDKEYDW && cardsStat[key] == 1 && hlszkeys.IndexOf(key) == -1) {
                    danList.Add(cardsDict[key][0]);
                    return danList;
                }
            }
            // Offered only when the hand holds at most one big joker; the code 53 itself is
            // returned.
            if (!iswangfire && cardkeys.IndexOf(CARDKEYDW) != -1) {
                danList.Add(CARDKEYDW);
                return danList;
            }

            foreach (int key in cardkeys) {
                if (key != _exceptCard && cardsStat[key] == 2 && key != CARDKEYDW && ldkeys.IndexOf(key) == -1 && hlszkeys.IndexOf(key) == -1) {
                    danList.Add(cardsDict[key][0]);
                    return danList;
                }
            }

            // Within bomb-holding segments, ranks with one card are tried before two, and two
            // before three.
            for (int i = 0; i < 3; i++) {
                for (int l = 0; l < shunziKeyListList.Count; l++) {
                    foreach (int key in shunziKeyListList[l]) {
                        if (key != _exceptCard && cardsStat[key] == i + 1 && zhaStateList[l]) {
                            danList.Add(cardsDict[key][0]);
                            return danList;
                        }
                    }
                }
            }

            foreach (int key in cardkeys) {
                if (key != _exceptCard && cardsStat[key] == 3 && key != CARDKEYDW && ldkeys.IndexOf(key) == -1 && fjkeys.IndexOf(key) == -1 && hlszkeys.IndexOf(key) == -1) {
                    danList.Add(cardsDict[key][0]);
                    return danList;
                }
            }

            for (int l = 0; l < shunziKeyListList.Count; l++) {
                foreach (int key in shunziKeyListList[l]) {
                    if (key != _exceptCard && cardsStat[key] == 2 && !zhaStateList[l]) {
                        danList.Add(cardsDict[key][0]);
                        return danList;
                    }
                }
            }
            for (int l = 0; l < shunziKeyListList.Count; l++) {
                foreach (int key in shunziKeyListList[l]) {
                    if (key != _exceptCard && cardsStat[key] == 3 && !zhaStateList[l]) {
                        danList.Add(cardsDict[key][0]);
                        return danList;
                    }
                }
            }
            for (int l = 0; l < shunziKeyListList.Count; l++) {
                foreach (int key in shunziKeyListList[l]) {
                    if (key != _exceptCard && cardsStat[key] == 1 && !zhaStateList[l]) {
                        danList.Add(cardsDict[key][0]);
                        return danList;
                    }
                }
            }



            //最后都找不到的话 拆对子
            foreach (int key in ldkeys) {
                if (key != _exceptCard && cardsStat[key] == 2) {
                    danList.Add(cardsDict[key][0]);
                    return danList;
                }
            }
            foreach (int key in ldkeys) {
                if (key != _exceptCard && cardsStat[key] == 3) {
                    danList.Add(cardsDict[key][0]);
                    return danList;
                }
            }

            foreach (int key in cardkeys) {
                if (key != _exceptCard && cardsStat[key] == 3 && fjkeys.IndexOf(key) != -1) {
                    danList.Add(cardsDict[key][0]);
                    return danList;
                }
            }



            return danList;
        }


        /// <summary>
        /// Gives the rank of one card code with the same mapping as the grouping loops. 26 gives 26
        /// % 13 + 1 = 1 and then 14; 52 and 53 stay as they are.
        /// </summary>
        public static int GetCardKey(int key) {
            int ret = 0;
            if (key > 51) {
                ret = key;
            } else {
                ret = key % 13 + 1;
            }

            if (ret < 3) {
                ret += 13;
            }

            return ret;
        }





        /// <summary>
        /// 把列表里面的牌拆出来
        /// </summary>
        /// <param name="_cardsDict"></param>
        /// <param name="_cardsStat"></param>
        /// <param name="_cardkeys"></param>
        /// <param name="_exceptCard"></param>
        /// <returns></returns>
        public static List<int> choiceDuiForSandai(Dictionary<int, List<int>> _cardsDict, Dictionary<int, int> _cardsStat, List<int> _cardkeys, int _exceptCard) {
            // Picks a two-card kicker for a triple of rank _exceptCard, like
            // choiceDanzhangForSandai but always by pairs. Each step adds the first two codes of
            // one rank, and every loop stops once two cards are held, so the result is two cards
            // of one rank or empty. The priority runs from plain pairs outside runs through
            // bomb-holding segments, loose triples, bomb-free segments, pair runs and planes.
            int corrupointCount = 2;
            List<int> danList = new List<int>();
            Dictionary<int, List<int>> cardsDict = GameUtils.Clone(_cardsDict);
            Dictionary<int, int> cardsStat = GameUtils.Clone(_cardsStat);
            List<int> cardkeys = GameUtils.Clone(_cardkeys);
            if (cardsStat[_exceptCard] < 3) {
                return danList;
            }
            cardsStat[_exceptCard] -= 3;
            if (cardsStat[_exceptCard] == 0) {
                cardsDict.Remove(_exceptCard);
                cardkeys.Remove(_exceptCard);
            } else {
                cardsDict[_exceptCard].RemoveRange(0, 3);
            }

            List<int> hlszkeys = new List<int>();
            List<List<int>> bhlsz = new List<List<int>>();
            GetHeliShunziKeys(cardkeys, cardsDict, out bhlsz, out hlszkeys);

            List<bool> zhaStateList = new List<bool>();
            List<List<int>> shunziKeyListList = GetShunziKeyList(hlszkeys, cardsStat, out zhaStateList);

            List<int> ldkeys = new List<int>();
            GetLianduis(cardkeys, cardsDict, cardsStat, out ldkeys);
            List<int> fjkeys = new List<int>();
            GetFeijis(cardkeys, cardsDict, cardsStat, out fjkeys);


            // The big joker is excluded from the plain-pair step only.
            foreach (int key in cardkeys) {
                if (key != _exceptCard && cardsStat[key] == 2 && key != CARDKEYDW && ldkeys.IndexOf(key) == -1 && hlszkeys.IndexOf(key) == -1) {
                    AddIntNumToList(danList, cardsDict[key][0]);
                    AddIntNumToList(danList, cardsDict[key][1]);
                }
                if (danList.Count == corrupointCount) {
                    break;
                }
            }
            if (danList.Count < corrupointCount) {
                for (int l = 0; l < shunziKeyListList.Count; l++) {
                    foreach (int key in shunziKeyListList[l]) {
                        if (danList.Count == corrupointCount) {
                            break;
                        }
                        if (key != _exceptCard && cardsStat[key] == 2 && zhaStateList[l]) {
                            AddIntNumToList(danList, cardsDict[key][0]);
                            AddIntNumToList(danList, cardsDict[key][1]);
                        }
                    }
                }
            }

            if (danList.Count < corrupointCount) {
                for (int l = 0; l < shunziKeyListList.Count; l++) {
                    foreach (int key in shunziKeyListList[l]) {
                        if (danList.Count == corrupointCount) {
                            break;
                        }
                        if (key != _exceptCard && cardsStat[key] == 3 && zhaStateList[l]) {
                            AddIntNumToList(danList, cardsDict[key][0]);
                            AddIntNumToList(danList, cardsDict[key][1]);
                        }
                    }
                }
            }

            //3张可以取
            if (danList.Count < corrupointCount) {
                foreach (int key in cardkeys) {
                    if (key != _exceptCard && cardsStat[key] == 3 && key != CARDKEYDW &&
                        ldkeys.IndexOf(key) == -1 && fjkeys.IndexOf(key) == -1 && hlszkeys.IndexOf(key) == -1) {
                        AddIntNumToList(danList, cardsDict[key][0]);
                        AddIntNumToList(danList, cardsDict[key][1]);
                    }
                    if (danList.Count == corrupointCount) {
                        break;
                    }
                }
            }

            if (danList.Count < corrupointCount) {
                for (int l = 0; l < shunziKeyListList.Count; l++) {
                    foreach (int key in shunziKeyListList[l]) {
                        if (danList.Count == corrupointCount) {
                            break;
                        }
                        if (cardsStat[key] == 3 && !zhaStateList[l]) {
                            AddIntNumToList(danList, cardsDict[key][0]);
                            AddIntNumToList(danList, cardsDict[key][1]);
                        }
                    }
                }
            }
            if (danList.Count < corrupointCount) {
                for (int l = 0; l < shunziKeyListList.Count; l++) {
                    foreach (int key in shunziKeyListList[l]) {
                        if (danList.Count == corrupointCount) {
                            break;
                        }
                        if (cardsStat[key] == 2 && !zhaStateList[l]) {
                            AddIntNumToList(danList, cardsDict[key][0]);
                            AddIntNumToList(danList, cardsDict[key][1]);
                        }
                    }
                }
            }
            if (danList.Count < corrupointCount) {
                foreach (int key in ldkeys) {
                    if (key != _exceptCard && cardsStat[key] == 2) {
                        AddIntNumToList(danList, cardsDict[key][0]);
                        AddIntNumToList(danList, cardsDict[key][1]);
                    }
                    if (danList.Count == corrupointCount) {
                        break;
                    }
                }
            }


            if (danList.Count < corrupointCount) {
                foreach (int key in ldkeys) {
                    if (key != _exceptCard && cardsStat[key] == 3) {
                        AddIntNumToList(danList, cardsDict[key][0]);
                        AddIntNumToList(danList, cardsDict[key][1]);
                    }
                    if (danList.Count == corrupointCount) {
                        break;
                    }
                }
            }


            if (danList.Count < corrupointCount && fjkeys.Count > 0) {
                foreach (int key in fjkeys) {
                    if (key != _exceptCard && cardsStat[key] == 3) {
                        AddIntNumToList(danList, cardsDict[key][0]);
                        AddIntNumToList(danList, cardsDict[key][1]);
                    }
                    if (danList.Count == corrupointCount) {
                        break;
                    }
                }
            }

            return danList;
        }




        /// <summary>
        /// 获取连对列表 不允许带三张
        /// </summary>
        /// <param name="cardKeys"></param>
        /// <param name="cardsDict"></param>
        /// <param name="cardsStat"></param>
        /// <returns></returns>
        public static List<List<int>> GetLianduisJust2(List<int> cardKeys, Dictionary<int, List<int>> cardsDict, Dictionary<int, int> cardsStat) {
            // Finds pair runs over ranks with exactly two cards, three or more adjacent ranks
            // ending below 2, with every sub-run listed.
            List<int> zhuyaoKeys = new List<int>();
            List<List<int>> llll = new List<List<int>>();
            for (int i = 0; i < cardKeys.Count; i++) {
                if (cardsStat[cardKeys[i]] == 2 && cardKeys[i] != CARDKEYDW) {
                    zhuyaoKeys.Add(cardKeys[i]);
                }
            }
            for (int i = 0; i < zhuyaoKeys.Count; i++) {
                for (int lianxuCount = zhuyaoKeys.Count; lianxuCount >= 3; lianxuCount--) {
                    if (zhuyaoKeys[i] + lianxuCount - 1 < CARDKEYE && i + lianxuCount - 1 < zhuyaoKeys.Count && zhuyaoKeys[i + lianxuCount - 1] == zhuyaoKeys[i] + lianxuCount - 1) {
                        List<int> addToList = new List<int>();
                        for (int j = 0; j < lianxuCount; j++) {
                            addToList.Add(cardsDict[zhuyaoKeys[i] + j][0]);
                            addToList.Add(cardsDict[zhuyaoKeys[i] + j][1]);
                        }
                        llll.Add(addToList);
                    }
                }
            }
            return llll;
        }
        /// <summary>
        /// 获取连对列表 允许带三张
        /// </summary>
        /// <param name="cardKeys"></param>
        /// <param name="cardsDict"></param>
        /// <param name="cardsStat"></param>
        /// <returns></returns>
        public static List<List<int>> GetLianduisInclude3(List<int> cardKeys, Dictionary<int, List<int>> cardsDict, Dictionary<int, int> cardsStat) {
            // Like GetLianduisJust2, but ranks with three cards may join. A run is kept only if at
            // least one rank holds exactly three, so pure-pair runs are not listed twice. Each
            // rank still gives its first two codes.
            List<int> zhuyaoKeys = new List<int>();
            List<List<int>> llll = new List<List<int>>();

            for (int i = 0; i < cardKeys.Count; i++) {
                if (cardsStat[cardKeys[i]] == 2 || cardsStat[cardKeys[i]] == 3) {
                    if (cardKeys[i] != CARDKEYDW) {
                        zhuyaoKeys.Add(cardKeys[i]);
                    }
                }
            }

            for (int i = 0; i < zhuyaoKeys.Count; i++) {
                for (int lianxuCount = zhuyaoKeys.Count; lianxuCount >= 3; lianxuCount--) {
                    if (zhuyaoKeys[i] + lianxuCount - 1 < CARDKEYE && i + lianxuCount - 1 < zhuyaoKeys.Count && zhuyaoKeys[i + lianxuCount - 1] == zhuyaoKeys[i] + lianxuCount - 1) {
                        List<int> addToList = new List<int>();
                        bool isInclude3 = false;
                        for (int j = 0; j < lianxuCount; j++) {
                            addToList.Add(cardsDict[zhuyaoKeys[i] + j][0]);
                            addToList.Add(cardsDict[zhuyaoKeys[i] + j][1]);
                            if (cardsDict[zhuyaoKeys[i] + j].Count == 3) {
                                isInclude3 = true;
                            }
                        }
                        if (isInclude3) {
                            llll.Add(addToList);
                        }
                    }
                }
            }

            return llll;
        }

        /// <summary>
        /// 获取连对列表 允许带四张
        /// </summary>
        /// <param name="cardKeys"></param>
        /// <param name="cardsDict"></param>
        /// <param name="cardsStat"></param>
        /// <returns></returns>
        public static List<List<int>> GetLianduisInclude4(List<int> cardKeys, Dictionary<int, List<int>> cardsDict, Dictionary<int, int> cardsStat) {
            // Ranks with two or more cards may join, and only runs that contain a rank of four or
            // more are kept. These runs can also contain two- and three-card ranks.
            List<int> zhuyaoKeys = new List<int>();
            List<List<int>> llll = new List<List<int>>();

            for (int i = 0; i < cardKeys.Count; i++) {
                if (cardsStat[cardKeys[i]] >= 2 && cardKeys[i] != CARDKEYDW) {
                    zhuyaoKeys.Add(cardKeys[i]);
                }
            }

            for (int i = 0; i < zhuyaoKeys.Count; i++) {
                for (int lianxuCount = zhuyaoKeys.Count; lianxuCount >= 3; lianxuCount--) {
                    if (zhuyaoKeys[i] + lianxuCount - 1 < CARDKEYE && i + lianxuCount - 1 < zhuyaoKeys.Count && zhuyaoKeys[i + lianxuCount - 1] == zhuyaoKeys[i] + lianxuCount - 1) {
                        List<int> addToList = new List<int>();
                        bool isInclude4 = false;
                        for (int j = 0; j < lianxuCount; j++) {
                            addToList.Add(cardsDict[zhuyaoKeys[i] + j][0]);
                            addToList.Add(cardsDict[zhuyaoKeys[i] + j][1]);
                            if (cardsDict[zhuyaoKeys[i] + j].Count >= 4) {
                                isInclude4 = true;
                            }
                        }
                        if (isInclude4) {
                            llll.Add(addToList);
                        }
                    }
                }
            }

            return llll;
        }

        /// <summary>
        /// 获取飞机列表 不允许带四张
        /// </summary>
        /// <param name="cardKeys"></param>
        /// <param name="cardsDict"></param>
        /// <param name="cardsStat"></param>
        /// <returns></returns>
        public static List<List<int>> GetFeijisJust3(List<int> cardKeys, Dictionary<int, List<int>> cardsDict, Dictionary<int, int> cardsStat) {
            // Finds triple runs of two or more adjacent ranks, each holding exactly three cards,
            // ending below 2, with every sub-run included and three codes per rank.
            List<int> zhuyaoKeys = new List<int>();
            List<List<int>> llll = new List<List<int>>();
            for (int i = 0; i < cardKeys.Count; i++) {
                if (cardsStat[cardKeys[i]] == 3) {
                    zhuyaoKeys.Add(cardKeys[i]);
                }
            }
            for (int i = 0; i < zhuyaoKeys.Count; i++) {
                for (int lianxuCount = zhuyaoKeys.Count; lianxuCount >= 2; lianxuCount--) {
                    if (zhuyaoKeys[i] + lianxuCount - 1 < CARDKEYE && i + lianxuCount - 1 < zhuyaoKeys.Count && zhuyaoKeys[i + lianxuCount - 1] == zhuyaoKeys[i] + lianxuCount - 1) {
                        List<int> addToList = new List<int>();
                        for (int j = 0; j < lianxuCount; j++) {
                            addToList.Add(cardsDict[zhuyaoKeys[i] + j][0]);
                            addToList.Add(cardsDict[zhuyaoKeys[i] + j][1]);
                            addToList.Add(cardsDict[zhuyaoKeys[i] + j][2]);
                        }
                        llll.Add(addToList);
                    }
                }
            }
            return llll;
        }

        /// <summary>
        /// Returns a rank's count, or 0 when the rank is absent. This lets the run builders check
        /// the neighbours just beyond a run's ends without the dictionary indexer throwing for a
        /// missing key.
        /// </summary>
        private static int GetFeijiKeyNum(Dictionary<int, int> cardsStat, int key) {
            int all = 0;
            if (cardsStat.ContainsKey(key)) {
                all = cardsStat[key];
            }
            return all;
        }

        /// <summary>
        /// 获取飞机列表 允许带四张
        /// </summary>
        /// <param name="cardKeys"></param>
        /// <param name="cardsDict"></param>
        /// <param name="cardsStat"></param>
        /// <returns></returns>
        public static List<List<int>> GetFeijisInclude4(List<int> cardKeys, Dictionary<int, List<int>> cardsDict, Dictionary<int, int> cardsStat) {
            // Finds triple runs over ranks with three or more cards, kept only when some rank
            // holds four or more; each rank contributes its first three codes.
            List<int> zhuyaoKeys = new List<int>();
            List<List<int>> llll = new List<List<int>>();
            for (int i = 0; i < cardKeys.Count; i++) {
                if (cardsStat[cardKeys[i]] >= 3) {
                    zhuyaoKeys.Add(cardKeys[i]);
                }
            }
            for (int i = 0; i < zhuyaoKeys.Count; i++) {
                for (int lianxuCount = zhuyaoKeys.Count; lianxuCount >= 2; lianxuCount--) {
                    if (zhuyaoKeys[i] + lianxuCount - 1 < CARDKEYE && i + lianxuCount - 1 < zhuyaoKeys.Count && zhuyaoKeys[i + lianxuCount - 1] == zhuyaoKeys[i] + lianxuCount - 1) {
                        List<int> addToList = new List<int>();
                        bool isInclude4 = false;
                        for (int j = 0; j < lianxuCount; j++) {
                            addToList.Add(cardsDict[zhuyaoKeys[i] + j][0]);
                            addToList.Add(cardsDict[zhuyaoKeys[i] + j][1]);
                            addToList.Add(cardsDict[zhuyaoKeys[i] + j][2]);
                            if (cardsDict[zhuyaoKeys[i] + j].Count >= 4) {
                                isInclude4 = true;
                            }
                        }
                        if (isInclude4) {
                            llll.Add(addToList);
                        }
                    }
                }
            }
            return llll;
        }



        /// <summary>
        /// 把列表里面的牌拆出来
        /// </summary>
        /// <param name="_cardsDict"></param>
        /// <param name="_cardsStat"></param>
        /// <param name="_cardkeys"></param>
        /// <param name="feijiCards"></param>
        /// <returns></returns>
        public static List<int> choiceDanzhangForFeiji(Dictionary<int, List<int>> _cardsDict, Dictionary<int, int> _cardsStat, List<int> _cardkeys, List<int> feijiCards) {
            // Chooses one single kicker per run rank for a plane. The run's ranks are found from
            // feijiCards and three cards of each are taken out; if any has fewer than three, an
            // empty list is returned. Lone singles outside good straights and a lone big joker are
            // gathered first. If there are enough, the first feijiCount are used; otherwise all
            // are kept and the rest are filled by breaking pairs, straight segments, triples, pair
            // runs and planes, taking one, two or three cards from a rank depending on how many
            // are still missing.
            List<int> danList = new List<int>();
            List<int> danCards = new List<int>();
            Dictionary<int, List<int>> cardsDict = GameUtils.Clone(_cardsDict);
            Dictionary<int, int> cardsStat = GameUtils.Clone(_cardsStat);
            List<int> cardkeys = GameUtils.Clone(_cardkeys);

            // Ranks are collected once each, so a run of six codes gives two ranks.
            List<int> feijiKeyList = new List<int>();
            foreach (int cardsValue in feijiCards) {
                int keyvalue = GetCardKey(cardsValue);
                if (feijiKeyList.IndexOf(keyvalue) == -1) {
                    feijiKeyList.Add(keyvalue);
                }
            }

            foreach (int key in feijiKeyList) {
                if (cardsStat[key] < 3) {
                    return danCards;
                }
                cardsStat[key] -= 3;
                if (cardsStat[key] == 0) {
                    cardsDict.Remove(key);
                    cardkeys.Remove(key);
                } else {
                    cardsDict[key].RemoveRange(0, 3);
                }
            }

            int feijiCount = feijiKeyList.Count;

            List<int> hlszkeys = new List<int>();
            List<List<int>> bhlsz = new List<List<int>>();
            GetHeliShunziKeys(cardkeys, cardsDict, out bhlsz, out hlszkeys);


            List<bool> zhaStateList = new List<bool>();
            List<List<int>> shunziKeyListList = GetShunziKeyList(hlszkeys, cardsStat, out zhaStateList);

            List<int> ldkeys = new List<int>();
            GetLianduis(cardkeys, cardsDict, cardsStat, out ldkeys);
            List<int> fjkeys = new List<int>();
            GetFeijis(cardkeys, cardsDict, cardsStat, out fjkeys);
            // This reads _cardsStat, the counts before the run was taken out. Runs never include
            // the big joker, so the answer is the same.
            bool iswangfire = CheckWangFire(_cardsStat);



            // All lone singles are gathered here, not just the first, so the count test below can
            // compare against feijiCount.
            foreach (int key in cardkeys) {
                if (feijiKeyList.IndexOf(key) == -1 && key != CARDKEYDW && cardsStat[key] == 1 && hlszkeys.IndexOf(key) == -1) {
                    AddIntNumToList(danList, cardsDict[key][0]);
                }
            }
            if (!iswangfire && cardkeys.IndexOf(CARDKEYDW) != -1) {
                AddIntNumToList(danList, CARDKEYDW);
            }
            if (danList.Count < feijiCount) {
                for (int j = 0; j < danList.Count; j++) {
                    danCards.Add(danList[j]);
                }
                // Example: the run 333 444 needs two kickers. With only a lone 9 and a plain pair
                // JJ, leftCard is 1, so one J is taken and the result is [9, J].
                int leftCard = feijiCount - danList.Count;
                if (leftCard > 0) {//飞机带单或者2没有，就拆2
                    foreach (int key in cardkeys) {
                        if (feijiKeyList.IndexOf(key) == -1 && cardsStat[key] == 2 && ldkeys.IndexOf(key) == -1 && hlszkeys.IndexOf(key) == -1) {
                            if (leftCard == 0) {
                                break;
                            }
                            if (leftCard == 1) {
                                AddIntNumToList(danCards, cardsDict[key][0]);
                                leftCard--;
                            } else if (leftCard >= 2) {
                                AddIntNumToList(danCards, cardsDict[key][0]);
                                AddIntNumToList(danCards, cardsDict[key][1]);
                                leftCard -= 2;
                            }
                        }
                    }
                    // Straight segments that contain a bomb are drawn from next, single ranks
                    // first.
                    if (leftCard > 0) {
                        for (int l = 0; l < shunziKeyListList.Count; l++) {
                            foreach (int key in shunziKeyListList[l]) {
                                if (feijiKeyList.IndexOf(key) == -1) {
                                    if (leftCard > 0 && cardsStat[key] == 1 && zhaStateList[l]) {
                                        AddIntNumToList(danCards, cardsDict[key][0]);
                                        leftCard--;
                                    }
                                }
                            }
                        }
                    }
                    if (leftCard > 0) {
                        for (int l = 0; l < shunziKeyListList.Count; l++) {
                            foreach (int key in shunziKeyListList[l]) {
                                if (feijiKeyList.IndexOf(key) == -1 && cardsStat[key] == 2 && zhaStateList[l]) {
                                    if (leftCard == 0) {
                                        break;
                                    }
                                    if (leftCard == 1) {
                                        AddIntNumToList(danCards, cardsDict[key][0]);
                                        leftCard--;
                                    } else if (leftCard >= 2) {
                                        AddIntNumToList(danCards, cardsDict[key][0]);
                                        AddIntNumToList(danCards, cardsDict[key][1]);
                                        leftCard -= 2;
                                    }
                                }
                            }
                        }
                    }
                    if (leftCard > 0) {
                        for (int l = 0; l < shunziKeyListList.Count; l++) {
                            foreach (int key in shunziKeyListList[l]) {
                                if (feijiKeyList.IndexOf(key) == -1 && cardsStat[key] == 3 && zhaStateList[l]) {
                                    if (leftCard == 0) {
                                        break;
                                    }
                                    if (leftCard == 1) {
                                        AddIntNumToList(danCards, cardsDict[key][0]);
                                        leftCard--;
                                    } else if (leftCard == 2) {
                                        AddIntNumToList(danCards, cardsDict[key][0]);
                                        AddIntNumToList(danCards, cardsDict[key][1]);
                                        leftCard -= 2;
                                    } else if (leftCard >= 3) {
                                        AddIntNumToList(danCards, cardsDict[key][0]);
                                        AddIntNumToList(danCards, cardsDict[key][1]);
                                        AddIntNumToList(danCards, cardsDict[key][2]);
                                        leftCard -= 3;
                                    }
                                }
                            }
                        }
                    }

                    // Loose triples outside pair runs, planes and good straights can give up to
                    // three cards.
                    if (leftCard > 0) {
                        foreach (int key in cardkeys) {
                            if (feijiKeyList.IndexOf(key) == -1 && cardsStat[key] == 3 && ldkeys.IndexOf(key) == -1 && fjkeys.IndexOf(key) == -1 && hlszkeys.IndexOf(key) == -1) {
                                if (leftCard == 0) {
                                    break;
                                }
                                if (leftCard == 1) {
                                    AddIntNumToList(danCards, cardsDict[key][0]);
                                    leftCard--;
                                } else if (leftCard == 2) {
                                    AddIntNumToList(danCards, cardsDict[key][0]);
                                    AddIntNumToList(danCards, cardsDict[key][1]);
                                    leftCard -= 2;
                                } else if (leftCard >= 3) {
                                    AddIntNumToList(danCards, cardsDict[key][0]);
                                    AddIntNumToList(danCards, cardsDict[key][1]);
                                    AddIntNumToList(danCards, cardsDict[key][2]);
                                    leftCard -= 3;
                                }
                            }
                        }
                    }
                    if (leftCard > 0) {
                        for (int l = 0; l < shunziKeyListList.Count; l++) {
                            foreach (int key in shunziKeyListList[l]) {
                                if (feijiKeyList.IndexOf(key) == -1 && cardsStat[key] == 2 && zhaStateList[l]) {
                                    if (leftCard == 0) {
                                        break;
                                    }
                                    if (leftCard == 1) {
                                        AddIntNumToList(danCards, cardsDict[key][0]);
                                        leftCard--;
                                    } else if (leftCard >= 2) {
                                        AddIntNumToList(danCards, cardsDict[key][0]);
                                        AddIntNumToList(danCards, cardsDict[key][1]);
                                        leftCard -= 2;
                                    }
                                }
                            }
                        }
                    }
                    if (leftCard > 0) {
                        for (int l = 0; l < shunziKeyListList.Count; l++) {
                            foreach (int key in shunziKeyListList[l]) {
                                if (feijiKeyList.IndexOf(key) == -1 && cardsStat[key] == 3 && zhaStateList[l]) {
                                    if (leftCard == 0) {
                                        break;
                                    }
                                    if (leftCard == 1) {
                                        AddIntNumToList(danCards, cardsDict[key][0]);
                                        leftCard--;
                                    } else if (leftCard == 2) {
                                        AddIntNumToList(danCards, cardsDict[key][0]);
                                        AddIntNumToList(danCards, cardsDict[key][1]);
                                        leftCard -= 2;
                                    } else if (leftCard >= 3) {
                                        AddIntNumToList(danCards, cardsDict[key][0]);
                                        AddIntNumToList(danCards, cardsDict[key][1]);
                                        AddIntNumToList(danCards, cardsDict[key][2]);
                                        leftCard -= 3;
                                    }
                                }
                            }
                        }
                    }

                    if (leftCard > 0) {
                        for (int l = 0; l < shunziKeyListList.Count; l++) {
                            foreach (int key in shunziKeyListList[l]) {
                                if (feijiKeyList.IndexOf(key) == -1 && leftCard > 0 && cardsStat[key] == 1 && zhaStateList[l]) {
                                    AddIntNumToList(danCards, cardsDict[key][0]);
                                    leftCard--;
                                }
                            }
                        }
                    }

                    //还是不够,只能拆连对，3连对等了
                    if (leftCard > 0) {
                        foreach (int key in ldkeys) {
                            if (feijiKeyList.IndexOf(key) == -1 && cardsStat[key] == 2) {
                                if (leftCard == 0) {
                                    break;
                                }
                                if (leftCard == 1) {
                                    AddIntNumToList(danCards, cardsDict[key][0]);
                                    leftCard--;
                                } else if (leftCard >= 2) {
                                    AddIntNumToList(danCards, cardsDict[key][0]);
                                    AddIntNumToList(danCards, cardsDict[key][1]);
                                    leftCard -= 2;
                                }
                            }
                        }
                    }
                    if (leftCard > 0) {
                        foreach (int key in ldkeys) {
                            if (feijiKeyList.IndexOf(key) == -1 && cardsStat[key] == 3) {
                                if (leftCard == 0) {
                                    break;
                                }
                                if (leftCard == 1) {
                                    AddIntNumToList(danCards, cardsDict[key][0]);
                                    leftCard--;
                                } else if (leftCard == 2) {
                                    AddIntNumToList(danCards, cardsDict[key][0]);
                                    AddIntNumToList(danCards, cardsDict[key][1]);
                                    leftCard -= 2;
                                } else if (leftCard >= 3) {
                                    AddIntNumToList(danCards, cardsDict[key][0]);
                                    AddIntNumToList(danCards, cardsDict[key][1]);
                                    AddIntNumToList(danCards, cardsDict[key][2]);
                                    leftCard -= 3;
                                }
                            }
                        }
                    }


                    if (leftCard > 0) {
                        foreach (int key in fjkeys) {
                            if (feijiKeyList.IndexOf(key) == -1 && cardsStat[key] == 3) {
                                if (leftCard == 0) {
                                    break;
                                }
                                if (leftCard == 1) {
                                    AddIntNumToList(danCards, cardsDict[key][0]);
                                    leftCard--;
                                } else if (leftCard == 2) {
                                    AddIntNumToList(danCards, cardsDict[key][0]);
                                    AddIntNumToList(danCards, cardsDict[key][1]);
                                    leftCard -= 2;
                                } else if (leftCard >= 3) {
                                    AddIntNumToList(danCards, cardsDict[key][0]);
                                    AddIntNumToList(danCards, cardsDict[key][1]);
                                    AddIntNumToList(danCards, cardsDict[key][2]);
                                    leftCard -= 3;
                                }
                            }
                        }
                    }
                }
            } else {
                // With enough lone cards, the first feijiCount in the order gathered become the
                // kickers, singles by rank and the big joker last.
                for (int j = 0; j < feijiCount; j++) {
                    danCards.Add(danList[j]);
                }
            }
            return danCards;
        }
        /// <summary>
        /// Chooses pair kickers for a plane. After three cards of each run rank are taken out, it
        /// adds two codes per rank until feijiCount cards (twice the number of run ranks) are held.
        /// The priority is plain pairs outside good straights, then pairs and then triples from
        /// bomb-holding segments, loose triples, bomb-free segments, pair runs and planes. The
        /// result is empty if a run rank has fewer than three cards, and may come up short; callers
        /// check its length.
        /// </summary>
        public static List<int> choiceDuiForFeiji(Dictionary<int, List<int>> _cardsDict, Dictionary<int, int> _cardsStat, List<int> _cardkeys, List<int> feijiCards) {
            List<int> danList = new List<int>();
            Dictionary<int, List<int>> cardsDict = GameUtils.Clone(_cardsDict);
            Dictionary<int, int> cardsStat = GameUtils.Clone(_cardsStat);
            List<int> cardkeys = GameUtils.Clone(_cardkeys);

            List<int> feijiKeyList = new List<int>();
            foreach (int cardsValue in feijiCards) {
                int keyvalue = GetCardKey(cardsValue);
                if (feijiKeyList.IndexOf(keyvalue) == -1) {
                    feijiKeyList.Add(keyvalue);
                }
            }
            foreach (int key in feijiKeyList) {
                if (cardsStat[key] < 3) {
                    return danList;
                }
                cardsStat[key] -= 3;
                if (cardsStat[key] == 0) {
                    cardsDict.Remove(key);
                    cardkeys.Remove(key);
                } else {
                    cardsDict[key].RemoveRange(0, 3);
                }
            }
            // Two cards per run rank, so a two-triple run needs four kicker cards.
            int feijiCount = feijiKeyList.Count * 2;

            List<int> hlszkeys = new List<int>();
            List<List<int>> bhlsz = new List<List<int>>();
            GetHeliShunziKeys(cardkeys, cardsDict, out bhlsz, out hlszkeys);


            List<bool> zhaStateList = new List<bool>();
            List<List<int>> shunziKeyListList = GetShunziKeyList(hlszkeys, cardsStat, out zhaStateList);

            List<int> ldkeys = new List<int>();
            GetLianduis(cardkeys, cardsDict, cardsStat, out ldkeys);
            List<int> fjkeys = new List<int>();
            GetFeijis(cardkeys, cardsDict, cardsStat, out fjkeys);



            // Every loop checks the target before adding, and each step adds two codes, so an even
            // target is never overshot.
            foreach (int key in cardkeys) {
                if (danList.Count == feijiCount) { break; }
                if (feijiKeyList.IndexOf(key) == -1 && cardsStat[key] == 2 && hlszkeys.IndexOf(key) == -1) {
                    AddIntNumToList(danList, cardsDict[key][0]);
                    AddIntNumToList(danList, cardsDict[key][1]);
                }
            }
            if (danList.Count < feijiCount) {
                for (int l = 0; l < shunziKeyListList.Count; l++) {
                    foreach (int key in shunziKeyListList[l]) {
                        if (danList.Count == feijiCount) { break; }
                        if (cardsStat[key] == 2 && zhaStateList[l]) {
                            AddIntNumToList(danList, cardsDict[key][0]);
                            AddIntNumToList(danList, cardsDict[key][1]);
                        }
                    }
                }
            }
            if (danList.Count < feijiCount) {
                for (int l = 0; l < shunziKeyListList.Count; l++) {
                    foreach (int key in shunziKeyListList[l]) {
                        if (danList.Count == feijiCount) { break; }
                        if (cardsStat[key] == 3 && zhaStateList[l]) {
                            AddIntNumToList(danList, cardsDict[key][0]);
                            AddIntNumToList(danList, cardsDict[key][1]);
                        }
                    }
                }
            }


            //将3张可以取
            if (danList.Count < feijiCount) {
                foreach (int key in cardkeys) {
                    if (danList.Count == feijiCount) { break; }
                    if (cardsStat[key] == 3 &&
                        ldkeys.IndexOf(key) == -1 && fjkeys.IndexOf(key) == -1 && hlszkeys.IndexOf(key) == -1) {
                        AddIntNumToList(danList, cardsDict[key][0]);
                        AddIntNumToList(danList, cardsDict[key][1]);
                    }
                }
            }
            if (danList.Count < feijiCount) {
                for (int l = 0; l < shunziKeyListList.Count; l++) {
                    foreach (int key in shunziKeyListList[l]) {
                        if (danList.Count == feijiCount) { break; }
                        if (cardsStat[key] == 3 && !zhaStateList[l]) {
                            AddIntNumToList(danList, cardsDict[key][0]);
                            AddIntNumToList(danList, cardsDict[key][1]);
                        }
                    }
                }
            }

            if (danList.Count < feijiCount) {
                for (int l = 0; l < shunziKeyListList.Count; l++) {
                    foreach (int key in shunziKeyListList[l]) {
                        if (danList.Count == feijiCount) { break; }
                        if (cardsStat[key] == 2 && !zhaStateList[l]) {
                            AddIntNumToList(danList, cardsDict[key][0]);
                            AddIntNumToList(danList, cardsDict[key][1]);
                        }
                    }
                }
            }
            if (danList.Count < feijiCount) {
                foreach (int key in ldkeys) {
                    if (danList.Count == feijiCount) { break; }
                    if (cardsStat[key] == 2) {
                        AddIntNumToList(danList, cardsDict[key][0]);
                        AddIntNumToList(danList, cardsDict[key][1]);
                    }
                }
            }

            if (danList.Count < feijiCount) {
                foreach (int key in ldkeys) {
                    if (danList.Count == feijiCount) { break; }
                    if (cardsStat[key] == 3) {
                        AddIntNumToList(danList, cardsDict[key][0]);
                        AddIntNumToList(danList, cardsDict[key][1]);
                    }
                }
            }

            if (danList.Count < feijiCount) {
                foreach (int key in fjkeys) {
                    if (danList.Count == feijiCount) { break; }
                    if (cardsStat[key] == 3) {
                        AddIntNumToList(danList, cardsDict[key][0]);
                        AddIntNumToList(danList, cardsDict[key][1]);
                    }
                }
            }

            return danList;
        }

        /// <summary>
        /// 把列表里面的牌拆出来
        /// </summary>
        /// <param name="_cardsDict"></param>
        /// <param name="_cardsStat"></param>
        /// <param name="_cardkeys"></param>
        /// <param name="_exceptCard"></param>
        /// <returns></returns>
        public static List<int> choiceDanzhangForSidai(Dictionary<int, List<int>> _cardsDict, Dictionary<int, int> _cardsStat, List<int> _cardkeys, int _exceptCard) {
            // Picks two kicker cards for a four of rank _exceptCard, after those four cards are
            // taken out. Up to two lone singles outside good straights, plus a lone big joker when
            // there is room, are gathered in danList2. With two, they are the answer; with one, a
            // second card is sought from pairs, straight segments, loose triples, pair runs and
            // planes; with none, a plain pair's two cards come first and broken groups follow. The
            // list can hold fewer than two cards when nothing fits.
            List<int> danList = new List<int>();
            List<int> danList2 = new List<int>();
            Dictionary<int, List<int>> cardsDict = GameUtils.Clone(_cardsDict);
            Dictionary<int, int> cardsStat = GameUtils.Clone(_cardsStat);
            List<int> cardkeys = GameUtils.Clone(_cardkeys);
            if (cardsStat[_exceptCard] < 4) {
                return danList;
            }
            cardsStat[_exceptCard] -= 4;
            if (cardsStat[_exceptCard] == 0) {
                cardsDict.Remove(_exceptCard);
                cardkeys.Remove(_exceptCard);
            } else {
                cardsDict[_exceptCard].RemoveRange(0, 4);
            }

            List<int> hlszkeys = new List<int>();
            List<List<int>> bhlsz = new List<List<int>>();
            GetHeliShunziKeys(cardkeys, cardsDict, out bhlsz, out hlszkeys);


            List<bool> zhaStateList = new List<bool>();
            List<List<int>> shunziKeyListList = GetShunziKeyList(hlszkeys, cardsStat, out zhaStateList);

            List<int> ldkeys = new List<int>();
            GetLianduis(cardkeys, cardsDict, cardsStat, out ldkeys);
            List<int> fjkeys = new List<int>();
            GetFeijis(cardkeys, cardsDict, cardsStat, out fjkeys);
            bool iswangfire = CheckWangFire(cardsStat);



            // The break stops at two lone singles, so any further singles are not looked at.
            foreach (int key in cardkeys) {
                if (key != _exceptCard && key != CARDKEYDW && cardsStat[key] == 1 && hlszkeys.IndexOf(key) == -1) {
                    if (danList2.Count == 2) { break; }
                    AddIntNumToList(danList2, cardsDict[key][0]);
                }
            }


            // The big joker fills a slot only when fewer than two singles were found and the hand
            // holds at most one big joker.
            if (!iswangfire && danList2.Count < 2 && cardkeys.IndexOf(CARDKEYDW) != -1) {
                danList2.Add(CARDKEYDW);
            }

            // No lone single: steps that take a whole pair fill both slots at once.
            if (danList2.Count == 0) {
                if (danList.Count == 0) {
                    foreach (int key in cardkeys) {
                        if (key != _exceptCard && cardsStat[key] == 2 && ldkeys.IndexOf(key) == -1 && hlszkeys.IndexOf(key) == -1) {
                            AddIntNumToList(danList, cardsDict[key][0]);
                            AddIntNumToList(danList, cardsDict[key][1]);
                            break;
                        }
                    }
                }
                if (danList.Count == 0) {
                    for (int l = 0; l < shunziKeyListList.Count; l++) {
                        foreach (int key in shunziKeyListList[l]) {
                            if (danList.Count != 2 && key != _exceptCard && cardsStat[key] == 1 && zhaStateList[l]) {
                                AddIntNumToList(danList, cardsDict[key][0]);
                            }
                        }
                    }
                    for (int i = 0; i < 2; i++) {
                        if (danList.Count < 2) {
                            for (int l = 0; l < shunziKeyListList.Count; l++) {
                                foreach (int key in shunziKeyListList[l]) {
                                    if (key != _exceptCard && danList.Count < 2 && cardsStat[key] == i + 2 && zhaStateList[l]) {//两张的时候只取一张 来凑数，避免出现AAA+222+3+K+单38的情况
                                        if (danList.Count == 0) {
                                            AddIntNumToList(danList, cardsDict[key][0]);
                                            AddIntNumToList(danList, cardsDict[key][1]);
                                            break;
                                        } else if (danList.Count == 1) {
                                            AddIntNumToList(danList, cardsDict[key][0]);
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                if (danList.Count == 0) {
                    foreach (int key in cardkeys) {
                        if (key != _exceptCard && cardsStat[key] == 3 && ldkeys.IndexOf(key) == -1 && fjkeys.IndexOf(key) == -1 && hlszkeys.IndexOf(key) == -1) {
                            AddIntNumToList(danList, cardsDict[key][0]);
                            AddIntNumToList(danList, cardsDict[key][1]);
                            break;
                        }
                    }
                }



                if (danList.Count == 0) {
                    for (int i = 0; i < 2; i++) {
                        for (int l = 0; l < shunziKeyListList.Count; l++) {
                            foreach (int key in shunziKeyListList[l]) {
                                if (key != _exceptCard && danList.Count < 2 && cardsStat[key] == i + 2 && !zhaStateList[l]) {
                                    if (danList.Count == 0) {
                                        AddIntNumToList(danList, cardsDict[key][0]);
                                        AddIntNumToList(danList, cardsDict[key][1]);
                                        break;
                                    } else if (danList.Count == 1) {
                                        AddIntNumToList(danList, cardsDict[key][0]);
                                        break;
                                    }
                                }
                            }
                        }
                    }
                    for (int l = 0; l < shunziKeyListList.Count; l++) {
                        foreach (int key in shunziKeyListList[l]) {
                            if (key != _exceptCard && danList.Count < 2 && cardsStat[key] == 1 && !zhaStateList[l]) {
                                AddIntNumToList(danList, cardsDict[key][0]);
                                break;
                            }
                        }
                    }
                }
                if (danList.Count == 0) {
                    foreach (int key in ldkeys) {
                        if (key != _exceptCard && cardsStat[key] == 2) {
                            AddIntNumToList(danList, cardsDict[key][0]);
                            AddIntNumToList(danList, cardsDict[key][1]);
                            break;
                        }
                    }
                }
                if (danList.Count == 0) {
                    foreach (int key in ldkeys) {
                        if (key != _exceptCard && cardsStat[key] == 3) {
                            AddIntNumToList(danList, cardsDict[key][0]);
                            AddIntNumToList(danList, cardsDict[key][1]);
                            break;
                        }
                    }
                }
                if (danList.Count == 0) {
                    foreach (int key in fjkeys) {
                        if (key != _exceptCard && cardsStat[key] == 3) {
                            AddIntNumToList(danList, cardsDict[key][0]);
                            AddIntNumToList(danList, cardsDict[key][1]);
                            break;
                        }
                    }
                }
            } else if (danList2.Count == 1) {
                // With one lone single, it is kept, and each later step adds one card only while
                // the list still holds just one.
                danList.Add(danList2[0]);
                if (danList.Count == 1) {
                    foreach (int key in cardkeys) {
                        if (key != _exceptCard && cardsStat[key] == 2 && ldkeys.IndexOf(key) == -1 && hlszkeys.IndexOf(key) == -1) {
                            AddIntNumToList(danList, cardsDict[key][0]);
                            break;
                        }
                    }
                }
                if (danList.Count == 1) {

                    for (int l = 0; l < shunziKeyListList.Count; l++) {
                        foreach (int key in shunziKeyListList[l]) {
                            if (key != _exceptCard && danList.Count < 2 && cardsStat[key] == 1 && zhaStateList[l]) {
                                AddIntNumToList(danList, cardsDict[key][0]);
                                break;
                            }
                        }
                    }
                    for (int i = 0; i < 2; i++) {
                        if (danList.Count == 1) {
                            for (int l = 0; l < shunziKeyListList.Count; l++) {
                                foreach (int key in shunziKeyListList[l]) {
                                    if (key != _exceptCard && danList.Count < 2 && cardsStat[key] == i + 2 && zhaStateList[l]) {
                                        AddIntNumToList(danList, cardsDict[key][0]);
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
                if (danList.Count == 1) {
                    foreach (int key in cardkeys) {
                        if (key != _exceptCard && cardsStat[key] == 3 && ldkeys.IndexOf(key) == -1 && fjkeys.IndexOf(key) == -1 && hlszkeys.IndexOf(key) == -1) {
                            AddIntNumToList(danList, cardsDict[key][0]);
                            break;
                        }
                    }
                }
                for (int i = 0; i < 2; i++) {
                    if (danList.Count == 1) {
                        for (int l = 0; l < shunziKeyListList.Count; l++) {
                            foreach (int key in shunziKeyListList[l]) {
                                if (key != _exceptCard && danList.Count < 2 && cardsStat[key] == i + 2 && !zhaStateList[l]) {
                                    AddIntNumToList(danList, cardsDict[key][0]);
                                    break;
                                }
                            }
                        }
                    }
                }
                if (danList.Count == 1) {
                    for (int l = 0; l < shunziKeyListList.Count; l++) {
                        foreach (int key in shunziKeyListList[l]) {
                            if (key != _exceptCard && danList.Count < 2 && cardsStat[key] == 1 && !zhaStateList[l]) {
                                AddIntNumToList(danList, cardsDict[key][0]);
                                break;
                            }
                        }
                    }
                }
                if (danList.Count == 1) {
                    foreach (int key in ldkeys) {
                        if (key != _exceptCard && cardsStat[key] == 2) {
                            AddIntNumToList(danList, cardsDict[key][0]);
                            break;
                        }
                    }
                    if (danList.Count == 1) {
                        foreach (int key in ldkeys) {
                            if (key != _exceptCard && cardsStat[key] == 3) {
                                AddIntNumToList(danList, cardsDict[key][0]);
                                break;
                            }
                        }
                    }
                }
                if (danList.Count == 1) {
                    foreach (int key in cardkeys) {
                        if (key != _exceptCard && cardsStat[key] == 3 && fjkeys.IndexOf(key) != -1) {
                            AddIntNumToList(danList, cardsDict[key][0]);
                            break;
                        }
                    }
                }
            } else {
                // Two lone singles are the kickers without any breaking.
                danList.Add(danList2[0]);
                danList.Add(danList2[1]);
            }



            return danList;
        }




        public static List<int> choiceDuiForSidaiOrSidai(Dictionary<int, List<int>> _cardsDict, Dictionary<int, int> _cardsStat, List<int> _cardkeys, int _exceptCard, bool isSandai) {
            // With isSandai, the three cards of a triple are taken out and two kicker cards are
            // wanted; otherwise four cards of a four are taken out and four kicker cards (two
            // pairs) are wanted. The priority order matches choiceDuiForFeiji.
            int chaiCount = isSandai ? 3 : 4;
            int corrupointCount = isSandai ? 2 : 4;
            List<int> danList = new List<int>();
            Dictionary<int, List<int>> cardsDict = GameUtils.Clone(_cardsDict);
            Dictionary<int, int> cardsStat = GameUtils.Clone(_cardsStat);
            List<int> cardkeys = GameUtils.Clone(_cardkeys);
            if (cardsStat[_exceptCard] < chaiCount) {
                return danList;
            }
            cardsStat[_exceptCard] -= chaiCount;
            if (cardsStat[_exceptCard] == 0) {
                cardsDict.Remove(_exceptCard);
                cardkeys.Remove(_exceptCard);
            } else {
                cardsDict[_exceptCard].RemoveRange(0, chaiCount);
            }

            List<int> hlszkeys = new List<int>();
            List<List<int>> bhlsz = new List<List<int>>();
            GetHeliShunziKeys(cardkeys, cardsDict, out bhlsz, out hlszkeys);


            List<bool> zhaStateList = new List<bool>();
            List<List<int>> shunziKeyListList = GetShunziKeyList(hlszkeys, cardsStat, out zhaStateList);

            List<int> ldkeys = new List<int>();
            GetLianduis(cardkeys, cardsDict, cardsStat, out ldkeys);
            List<int> fjkeys = new List<int>();
            GetFeijis(cardkeys, cardsDict, cardsStat, out fjkeys);


            // Each step adds two codes of one rank, and AddIntNumToList skips any code already
            // held when a rank is reached again in a later pass.
            foreach (int key in cardkeys) {
                if (danList.Count == corrupointCount) { break; }
                if (cardsStat[key] == 2 && ldkeys.IndexOf(key) == -1 && hlszkeys.IndexOf(key) == -1) {
                    AddIntNumToList(danList, cardsDict[key][0]);
                    AddIntNumToList(danList, cardsDict[key][1]);
                }
            }
            if (danList.Count < corrupointCount) {
                for (int l = 0; l < shunziKeyListList.Count; l++) {
                    foreach (int key in shunziKeyListList[l]) {
                        if (danList.Count == corrupointCount) { break; }
                        if (cardsStat[key] == 2 && zhaStateList[l]) {
                            AddIntNumToList(danList, cardsDict[key][0]);
                            AddIntNumToList(danList, cardsDict[key][1]);
                        }
                    }
                }
            }


            if (danList.Count < corrupointCount) {
                for (int l = 0; l < shunziKeyListList.Count; l++) {
                    foreach (int key in shunziKeyListList[l]) {
                        if (danList.Count == corrupointCount) { break; }
                        if (cardsStat[key] == 3 && zhaStateList[l]) {
                            AddIntNumToList(danList, cardsDict[key][0]);
                            AddIntNumToList(danList, cardsDict[key][1]);
                        }
                    }
                }
            }

            if (danList.Count < corrupointCount) {
                foreach (int key in cardkeys) {
                    if (danList.Count == corrupointCount) { break; }
                    if (cardsStat[key] == 3 && ldkeys.IndexOf(key) == -1 && fjkeys.IndexOf(key) == -1 && hlszkeys.IndexOf(key) == -1) {
                        AddIntNumToList(danList, cardsDict[key][0]);
                        AddIntNumToList(danList, cardsDict[key][1]);
                    }
                }
            }
            if (danList.Count < corrupointCount) {
                for (int l = 0; l < shunziKeyListList.Count; l++) {
                    foreach (int key in shunziKeyListList[l]) {
                        if (danList.Count == corrupointCount) { break; }
                        if (cardsStat[key] == 3 && !zhaStateList[l]) {
                            AddIntNumToList(danList, cardsDict[key][0]);
                            AddIntNumToList(danList, cardsDict[key][1]);
                        }
                    }
                }
            }
            if (danList.Count < corrupointCount) {
                for (int l = 0; l < shunziKeyListList.Count; l++) {
                    foreach (int key in shunziKeyListList[l]) {
                        if (danList.Count == corrupointCount) { break; }
                        if (cardsStat[key] == 2 && !zhaStateList[l]) {
                            AddIntNumToList(danList, cardsDict[key][0]);
                            AddIntNumToList(danList, cardsDict[key][1]);
                        }
                    }
                }
            }
            if (danList.Count < corrupointCount) {
                foreach (int key in ldkeys) {
                    if (danList.Count == corrupointCount) { break; }
                    if (cardsStat[key] == 2) {
                        AddIntNumToList(danList, cardsDict[key][0]);
                        AddIntNumToList(danList, cardsDict[key][1]);
                    }
                }
            }

            if (danList.Count < corrupointCount) {
                foreach (int key in ldkeys) {
                    if (danList.Count == corrupointCount) { break; }
                    if (cardsStat[key] == 3) {
                        AddIntNumToList(danList, cardsDict[key][0]);
                        AddIntNumToList(danList, cardsDict[key][1]);
                    }
                }
            }


            if (danList.Count < corrupointCount && fjkeys.Count > 0) {
                foreach (int key in fjkeys) {
                    if (danList.Count == corrupointCount) { break; }
                    if (cardsStat[key] == 3) {
                        AddIntNumToList(danList, cardsDict[key][0]);
                        AddIntNumToList(danList, cardsDict[key][1]);
                    }
                }
            }
            return danList;
        }


        /// <summary>
        /// 获取 牌的分组信息
        /// </summary>
        /// <param name="allcards"></param>
        /// <returns></returns>
        public static void GetCardsInfo(List<int> allcards, out Dictionary<int, List<int>> cardsDict, out Dictionary<int, int> cardsStat, out List<int> cardkeys) {
            // Fills the three grouping outputs with the shared rank mapping. Unlike GetCardType it
            // leaves cardkeys in first-seen order, so callers that test runs by position must sort
            // it themselves. GetZhaTipsNew reads only the counts, and CheckBomb sorts the keys it
            // derives.
            int cardvalue = 0;

            cardsDict = new Dictionary<int, List<int>>();
            cardsStat = new Dictionary<int, int>();
            cardkeys = new List<int>();

            foreach (var v in allcards) {
                cardvalue = v % 13 + 1;
                if (v > 51) {
                    cardvalue = v; //大小王 直接用数字!
                } else {
                    cardvalue = v % 13 + 1;
                }
                if (cardvalue < 3) {
                    cardvalue += 13; //A>K
                }

                if (!cardsDict.ContainsKey(cardvalue)) {
                    cardsDict.Add(cardvalue, new List<int>());
                    cardsStat.Add(cardvalue, 0);
                    cardkeys.Add(cardvalue);
                }
                cardsDict[cardvalue].Add(v);
                cardsStat[cardvalue] += 1;
            }
        }

        /// <summary>
        /// 获取牌型的权值，绝大部分情况下，牌型一样，那么权值大的赢
        /// </summary>
        /// <param name="i"></param>
        /// <returns></returns>
        public static int GetCardSortValue(List<int> i, Dictionary<int, int> cardsStat) {
            // Scores a group by its first card: count × 1000, plus that rank's count in cardsStat
            // × 100, plus the rank. Larger groups win, and within one size higher ranks win. An
            // empty list scores 1.
            if (i.Count < 1) {
                return 1;
            }
            int sortValue = 0;
            int v = GetCardKey(i[0]);

            // Worked values: a four of 5s scores 4 × 1000 + 4 × 100 + 5 = 4405, and a three-bomb
            // run starting at 5 scores 12 × 1000 + 4 × 100 + 5 = 12405. The lead card must belong
            // to the rank meant to decide the group, which holds when groups are built in
            // ascending rank order.
            sortValue = (i.Count * 1000 + cardsStat[v] * 100 + v);
            // Eight-card groups get fixed bands: 6000 + rank normally, or 12500 + rank when the
            // lead rank itself holds eight cards.
            if (i.Count == 8) {
                //如果是7785  vs AAAQ33就会有问题
                if (cardsStat[v] == 8) {//8个的是连炸
                    sortValue = 12500 + v;
                } else {
                    sortValue = 6000 + v;
                }
            }

            // A group led by a joker code scores by its size alone: 1, 5000, 10000, 12550 or
            // 20000. These values fall between the bomb-run scores as GetBombType's levels do.
            if (v > 51) { //王炸权值特大
                switch (i.Count) {
                    case 1: sortValue = 1; break;
                    case 2: sortValue = 5000; break;
                    case 3: sortValue = 10000; break;
                    case 4: sortValue = 12550; break;
                    case 5: sortValue = 20000; break;
                }
            }
            return sortValue;
        }

        public static List<List<int>> GetLianZhaChai(List<int> cardKeys, Dictionary<int, List<int>> cardsDict, Dictionary<int, int> cardsStat, int outCardsSortValue) {
            // Lists runs of two or more adjacent ranks that each hold four or more cards. Every
            // rank is cut to the smallest count in the run so all ranks contribute equally, groups
            // whose sort value beats outCardsSortValue are kept, and the result is sorted weakest
            // first. Example: ranks 5 and 6 with four cards each give an eight-card group scoring
            // 6005.
            int BOMBCOUNT = 4;
            List<List<int>> llll = new List<List<int>>();
            List<int> zhaKeys = new List<int>();
            for (int i = 0; i < cardKeys.Count; i++) {
                int key = cardKeys[i];

                if (cardsStat[key] >= BOMBCOUNT) {
                    zhaKeys.Add(key);
                }


            }

            for (int i = 0; i < zhaKeys.Count; i++) {
                for (int lianxuCount = zhaKeys.Count; lianxuCount >= 2; lianxuCount--) {
                    if (zhaKeys[i] + lianxuCount - 1 < CARDKEYE &&
                            i + lianxuCount - 1 < zhaKeys.Count
                            && zhaKeys[i + lianxuCount - 1] == zhaKeys[i] + lianxuCount - 1) {
                        // The first pass finds the smallest count in the run, and the second takes
                        // that many cards from each rank.
                        int minCardCount = cardsDict[zhaKeys[i]].Count;
                        List<int> addList = new List<int>();
                        for (int j = 0; j < lianxuCount; j++) {
                            List<int> list1 = cardsDict[zhaKeys[i] + j];
                            minCardCount = minCardCount > list1.Count ? list1.Count : minCardCount;
                        }
                        //按照最少的张数取每组牌
                        for (int j = 0; j < lianxuCount; j++) {
                            for (int l = 0; l < minCardCount; l++) {
                                addList.Add(cardsDict[zhaKeys[i] + j][l]);
                            }
                        }
                        if (GetCardSortValue(addList, cardsStat) > outCardsSortValue) {
                            llll.Add(addList);
                        }
                    }
                }
            }
            llll.Sort((a, b) => {
                int before = GetCardSortValue(a, cardsStat);
                int next = GetCardSortValue(b, cardsStat);
                return before - next;
            });
            return llll;
        }


        /// <summary>
        /// 把一个 数值添加到 列表中
        /// </summary>
        /// <param name="intnum"></param>
        /// <returns></returns>
        private static void AddIntNumToList(List<int> addTo, int intnum) {
            // Appends a code only if the list does not already hold it. The choice helpers rely on
            // this when one rank is reached by more than one step.
            if (addTo.IndexOf(intnum) == -1) {
                addTo.Add(intnum);
            }
        }


        /// <summary>
        /// 获取出牌顺子字符串
        /// </summary>
        /// <param name="allcards"></param>
        /// <returns></returns>
        public static string GetStreakListStr(List<int> allcards) {
            // Returns the longest straight as JSON through LitJson, or the literal {} when there
            // is no straight of five or more cards.
            List<int> tmp = GetStreakList(allcards);
            if (tmp == null || tmp.Count < 5) {
                return "{}";
            }
            return LitJson.JsonMapper.ToJson(tmp);
        }

        /// <summary>
        /// 获取 出牌顺子列表
        /// </summary>
        /// <param name="allcards"></param>
        /// <returns></returns>
        public static List<int> GetStreakList(List<int> allcards) {
            // Finds the longest straight in a hand and takes the first code of each of its ranks.
            // Lengths from 5 upward are tried with FindShunzi until one finds no window; the last
            // length that worked wins, and its lowest start is used. Example: single ranks 3 to 9
            // work for lengths 5, 6 and 7 and fail at 8, so the result is one card of each rank
            // from 3 to 9.
            Dictionary<int, List<int>> cardsDict = new Dictionary<int, List<int>>();
            Dictionary<int, int> cardsStat = new Dictionary<int, int>();
            List<int> cardkeys = new List<int>();

            int cardvalue = 0;
            int v = 0;
            for (int i = 0; i < allcards.Count; i++) {
                v = allcards[i];
                if (v > 51) {
                    cardvalue = v; //大小王 直接用数字!
                } else {
                    cardvalue = v % 13 + 1;
                }
                if (cardvalue < 3) {
                    cardvalue += 13; //A>K
                }


                if (!cardsDict.ContainsKey(cardvalue)) {
                    cardsDict.Add(cardvalue, new List<int>());
                    cardsStat.Add(cardvalue, 0);
                    cardkeys.Add(cardvalue);
                }
                cardsDict[cardvalue].Add(v);
                cardsStat[cardvalue] += 1;
            }
            cardkeys.Sort();
            #region 顺子

            // Fewer than five distinct ranks cannot form a straight, so null is returned.
            if (cardkeys.Count < 5) {
                return null;
            }

            List<int> tmpMax = null;
            List<int> tmp2 = null;
            int maxCount = 0;
            // If no five-card window exists, null is returned; once some length has worked, the
            // first failing length ends the search.
            for (int l = 5; l <= cardkeys.Count; l++) {
                tmp2 = FindShunzi(cardkeys, 0, l);
                if (tmp2 == null || tmp2.Count == 0) {
                    if (tmpMax != null) {
                        break;
                    } else {
                        return null;
                    }
                } else {
                    tmpMax = tmp2;
                    maxCount = l;
                }
            }
            List<int> retList = new List<int>();
            if (tmpMax != null && tmpMax.Count > 0) {
                for (int i = 0; i < maxCount; i++) {
                    // tmpMax[0] is the lowest start of the longest length, so the run is rebuilt
                    // from there.
                    retList.Add(cardsDict[tmpMax[0] + i][0]);
                }
            }
            return retList;
            #endregion
        }



        /// <summary>
        /// 找顺子列表
        /// </summary>
        /// <param name="cardkeys"></param>
        /// <param name="cardvalue"></param>
        /// <param name="count"></param>
        /// <returns></returns>
        private static List<int> FindShunzi(List<int> cardkeys, int cardvalue, int count) {
            // Returns the start rank of every window of count adjacent ranks above cardvalue that
            // ends at A or lower. cardkeys must be sorted, because windows are read by position.
            List<int> ret = new List<int>();
            // With cardvalue 0 this refuses only lengths of 15 or more; the end-at-A test inside
            // the loop does the real limiting.
            if (cardvalue + count - 1 >= CARDKEYA) //顺子不能带大王
            {
                return ret;
            }
            for (int i = 0; i < cardkeys.Count; i++) {
                if (cardkeys[i] > cardvalue
                    && i + count - 1 < cardkeys.Count
                    && cardkeys[i + count - 1] == cardkeys[i] + count - 1
                    && cardkeys[i] + count - 1 <= CARDKEYA) {//A大于J
                    ret.Add(cardkeys[i]);
                }
            }
            return ret;
        }


        /// <summary>
        /// 计算 炸弹个数 4带2这种
        /// </summary>
        /// <param name="allcards"></param>
        /// <returns></returns>
        public static int FindZhadanNum(List<int> allcards) {
            // Counts bombs: every rank holding exactly four cards among codes 0 to 51, plus one
            // when the hand has two or more big jokers. Joker codes are skipped while grouping.
            // Example: 5555, 9999 and two big jokers count as 3.
            Dictionary<int, List<int>> cardsDict = new Dictionary<int, List<int>>();
            Dictionary<int, int> cardsStat = new Dictionary<int, int>();
            List<int> cardkeys = new List<int>();

            int cardvalue = 0;
            foreach (int v in allcards) {
                if (v <= 51) {
                    cardvalue = v % 13 + 1;
                    if (cardvalue < 3) {
                        cardvalue += 13; //A>K

                    }


                    if (!cardsDict.ContainsKey(cardvalue)) {
                        cardsDict.Add(cardvalue, new List<int>());
                        cardsStat.Add(cardvalue, 0);
                        cardkeys.Add(cardvalue);
                    }
                    cardsDict[cardvalue].Add(v);
                    cardsStat[cardvalue] += 1;
                }
            }
            cardkeys.Sort();

            // All ranks are at least 3, so the threshold of 2 lets every four through.
            int countServer = FindZhadan(cardsStat, cardvalue: 2).Count;
            if (GetBigJokerNum(allcards) >= 2) {
                countServer++;
            }

            return countServer;
        }
        public static int GetBigJokerNum(List<int> allcards) {
            // Only code 53 is counted; small jokers are ignored.
            int countServer = 0;
            foreach (int v in allcards) {
                if (v == CARDKEYDW) {
                    countServer++;
                }
            }
            return countServer;
        }

        /// <summary>
        /// 炸弹列表
        /// </summary>
        /// <param name="cardsStat"></param>
        /// <param name="cardvalue"></param>
        /// <returns></returns>
        private static List<int> FindZhadan(Dictionary<int, int> cardsStat, int cardvalue) {
            // Ranks holding exactly four cards, above cardvalue, in ascending order.
            List<int> ret = new List<int>();
            foreach (var item in cardsStat) {
                if (item.Value == 4 && item.Key > cardvalue) {
                    ret.Add(item.Key);
                }
            }
            ret.Sort();
            return ret;
        }

        public static List<int> FindZhadanList(List<int> allcards) {
            List<int> ret = new List<int>();
            return ret;
        }

        /// <summary>
        /// 3张列表
        /// </summary>
        /// <param name="cardsStat"></param>
        /// <param name="cardvalue"></param>
        /// <returns></returns>
        private static List<int> FindSandai(Dictionary<int, int> cardsStat, int cardvalue) {
            // Ranks holding three or more cards, above cardvalue, in ascending order, so a four's
            // first three cards lead in SortSandai.
            List<int> ret = new List<int>();
            foreach (var item in cardsStat) {
                if (item.Value >= 3 && item.Key > cardvalue) {
                    ret.Add(item.Key);
                }
            }
            ret.Sort();
            return ret;
        }

        /// <summary>
        /// 排序3带2
        /// </summary>
        public static List<int> SortSandai(List<int> alloutcards) {
            // Reorders a played triple hand for display. The first three cards of each rank
            // holding three or more come first, highest rank first; then the other ranks follow
            // from high to low, with singles and pairs written in full and, for a rank of four,
            // only its fourth card. Example 4444 5 gives 4, 4, 4, then 5, then the last 4.
            List<int> retlist = new List<int>();
            Dictionary<int, List<int>> cardsDict = new Dictionary<int, List<int>>();
            Dictionary<int, int> cardsStat = new Dictionary<int, int>();

            int cardvalue = 0;
            foreach (int v in alloutcards) {
                if (v > 51) {
                    cardvalue = v; //大小王 直接用数字!
                } else {
                    cardvalue = v % 13 + 1;
                }
                if (cardvalue < 3) {
                    cardvalue += 13; //A>K
                }
                if (!cardsDict.ContainsKey(cardvalue)) {
                    cardsDict.Add(cardvalue, new List<int>());
                    cardsStat.Add(cardvalue, 0);
                }
                cardsDict[cardvalue].Add(v);
                cardsStat[cardvalue] += 1;
            }

            // The triples are written from the highest rank down by walking the ascending list
            // backwards.
            List<int> cardsdantmp = FindSandai(cardsStat, 0);
            for (int i = cardsdantmp.Count - 1; i >= 0; i--) {
                retlist.Add(cardsDict[cardsdantmp[i]][0]);
                retlist.Add(cardsDict[cardsdantmp[i]][1]);
                retlist.Add(cardsDict[cardsdantmp[i]][2]);
            }

            List<int> tmp = new List<int>();
            foreach (var item in cardsStat) {
                if (item.Value != 3) {
                    tmp.Add(item.Key);//不要带3的牌了
                }
            }
            tmp.Sort();
            // A rank of four was already counted as a triple, so only the card at index 3 is left
            // to add.
            for (int i = tmp.Count - 1; i >= 0; i--) {
                if (cardsDict[tmp[i]].Count == 1) {
                    retlist.Add(cardsDict[tmp[i]][0]);
                } else if (cardsDict[tmp[i]].Count > 3) {
                    retlist.Add(cardsDict[tmp[i]][3]);
                } else if (cardsDict[tmp[i]].Count == 2) {
                    retlist.Add(cardsDict[tmp[i]][0]);
                    retlist.Add(cardsDict[tmp[i]][1]);
                }
            }
            return retlist;
        }

        /// <summary>
        /// 找指定数量的 3张
        /// </summary>
        /// <param name="cardsStat"></param>
        /// <param name="cardvalue"></param>
        /// <returns></returns>
        private static List<int> FindNumSan(Dictionary<int, int> cardsStat, int cardvalue) {

            // Ranks holding exactly three cards, above cardvalue, in ascending order.
            List<int> ret = new List<int>();
            foreach (var item in cardsStat) {
                if (item.Value == 3 && item.Key > cardvalue) {
                    ret.Add(item.Key);
                }
            }
            ret.Sort();
            return ret;
        }


        /// <summary>
        /// 排序飞机带对
        /// </summary>
        public static List<int> SortFeijiWithPair(List<int> alloutcards) {

            // Uses the same layout for a plane with pairs: exact triples from high to low, then
            // the remaining ranks from high to low, with singles and pairs in full and fours with
            // all four cards.
            List<int> retlist = new List<int>();

            Dictionary<int, List<int>> cardsDict = new Dictionary<int, List<int>>();
            Dictionary<int, int> cardsStat = new Dictionary<int, int>();

            int cardvalue = 0;
            foreach (int v in alloutcards) {
                // Every code goes through the v % 13 + 1 mapping here, with no separate case for
                // codes above 51.
                cardvalue = v % 13 + 1;
                if (cardvalue < 3) {
                    cardvalue += 13; //A>K
                }
                if (!cardsDict.ContainsKey(cardvalue)) {
                    cardsDict.Add(cardvalue, new List<int>());
                    cardsStat.Add(cardvalue, 0);
                }
                cardsDict[cardvalue].Add(v);
                cardsStat[cardvalue] += 1;
            }

            List<int> cardsdantmp = FindNumSan(cardsStat, 0);
            for (int i = cardsdantmp.Count - 1; i >= 0; i--) {
                retlist.Add(cardsDict[cardsdantmp[i]][0]);
                retlist.Add(cardsDict[cardsdantmp[i]][1]);
                retlist.Add(cardsDict[cardsdantmp[i]][2]);
            }

            List<int> tmp = new List<int>();
            foreach (var item in cardsStat) {
                if (item.Value != 3) {
                    tmp.Add(item.Key);//不要带3的牌了
                }
            }
            tmp.Sort();
            for (int i = tmp.Count - 1; i >= 0; i--) {
                if (cardsDict[tmp[i]].Count == 1) {
                    retlist.Add(cardsDict[tmp[i]][0]);
                } else if (cardsDict[tmp[i]].Count > 3) {
                    retlist.Add(cardsDict[tmp[i]][0]);
                    retlist.Add(cardsDict[tmp[i]][1]);
                    retlist.Add(cardsDict[tmp[i]][2]);
                    retlist.Add(cardsDict[tmp[i]][3]);
                } else if (cardsDict[tmp[i]].Count == 2) {
                    retlist.Add(cardsDict[tmp[i]][0]);
                    retlist.Add(cardsDict[tmp[i]][1]);
                }
            }

            return retlist;
        }


        /// <summary>
        /// 寻找炸弹 并排序
        /// </summary>
        /// <param name="cardsStat"></param>
        /// <param name="cardvalue"></param>
        /// <returns></returns>
        private static List<int> FindSi(Dictionary<int, int> cardsStat, int cardvalue) {
            // Ranks holding exactly four cards, plus key 17 when it holds five cards; 17 is the
            // big-joker rank that SortSidai assigns.
            List<int> ret = new List<int>();
            foreach (var item in cardsStat) {
                if (item.Value == 4 || (item.Key == 17 && item.Value == 5)) {
                    if (item.Key > cardvalue) {
                        ret.Add(item.Key);
                    }
                }
            }
            ret.Sort();
            return ret;
        }


        /// <summary>
        /// 排序 4带2
        /// </summary>
        /// <returns></returns>
        public static List<int> SortSidai(List<int> alloutcards) {
            // Reorders a four-with-two hand. Fours, and a five-card big-joker group, come first
            // from high to low with all their cards; then the other ranks follow from high to low,
            // and only ranks with one or two cards are written. Example: 7777 3 K gives 7, 7, 7,
            // 7, K, 3.
            List<int> retlist = new List<int>();
            Dictionary<int, List<int>> cardsDict = new Dictionary<int, List<int>>();
            Dictionary<int, int> cardsStat = new Dictionary<int, int>();

            int cardvalue = 0;
            foreach (int v in alloutcards) {
                // Unlike the other grouping loops, joker codes get ranks 16 and 17 here, so FindSi
                // can recognise the big jokers by key 17.
                if (v == 52) {
                    cardvalue = 16; //小王 直接用数字!
                } else if (v == CARDKEYDW) {
                    cardvalue = 17; //大王 直接用数字!
                } else {
                    cardvalue = v % 13 + 1;
                    if (cardvalue < 3) {
                        cardvalue += 13; //A>K

                    }
                }

                if (!cardsDict.ContainsKey(cardvalue)) {
                    cardsDict.Add(cardvalue, new List<int>());
                    cardsStat.Add(cardvalue, 0);
                }
                cardsDict[cardvalue].Add(v);
                cardsStat[cardvalue] += 1;
            }

            // The fours are written from the highest rank down, and a fifth card is added only for
            // the five-card big-joker group.
            List<int> cardsdantmp = FindSi(cardsStat, 0);
            for (int i = cardsdantmp.Count - 1; i >= 0; i--) {
                retlist.Add(cardsDict[cardsdantmp[i]][0]);
                retlist.Add(cardsDict[cardsdantmp[i]][1]);
                retlist.Add(cardsDict[cardsdantmp[i]][2]);
                retlist.Add(cardsDict[cardsdantmp[i]][3]);
                if (cardsDict[cardsdantmp[i]].Count == 5) {
                    retlist.Add(cardsDict[cardsdantmp[i]][4]);
                }
            }
            List<int> tmp = new List<int>();
            foreach (var item in cardsStat) {
                if (item.Value != 4) {
                    tmp.Add(item.Key);//不要带4的牌了
                }
            }
            tmp.Sort();
            // Ranks with three cards, or with five that were not a four, fall through both
            // branches and are not written here.
            for (int i = tmp.Count - 1; i >= 0; i--) {
                if (cardsDict[tmp[i]].Count == 1) {
                    retlist.Add(cardsDict[tmp[i]][0]);
                } else if (cardsDict[tmp[i]].Count == 2) {
                    retlist.Add(cardsDict[tmp[i]][0]);
                    retlist.Add(cardsDict[tmp[i]][1]);
                }
            }
            return retlist;
        }
    }
}
