/*
 * Classifies sets of card numbers into play types, decides whether a play may follow the previous
 * one, and builds hints and card orderings from a hand. Card numbers map to rank keys with c % 13
 * + 1, and keys 1 and 2 are lifted by 13 so they rank highest as 14 and 15; most methods then
 * group cards by rank, count them and sort the distinct ranks. Tips classifies the previous play
 * through GetCardType and searches the hand with private Find helpers that return rank keys rather
 * than cards. CanSend classifies both plays the same way and compares their types, keys and sizes.
 * All methods are static and share no state.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;


namespace DDZ
{
    public class PDKCardHelper
    {

        /// <summary>
        /// Play type codes returned by GetCardType; WRONGCARD (0) means no valid type, and CanSend
        /// accepts any code above it as a lead.
        /// </summary>
        public const int WRONGCARD = 0;
        public const int DANCARD = 1;
        public const int YIDUICARD = 2;
        public const int SANDAIER = 3;
        public const int SHUNZICARD = 4;
        public const int ERDUICARD = 5;
        public const int ERSANSHUNCARD = 6;
        public const int ZHADANCARD = 7;

        /// <summary>
        /// Rank keys as produced by the mapping: card numbers with c % 13 equal to 0 end up as 14
        /// and those equal to 1 as 15, so keys 3 to 15 occur.
        /// </summary>
        public const int CARDKEY1 = 1;
        public const int CARDKEY2 = 2;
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
        public const int CARDKEYE = 15;//2比A大
									   
									   
        /// <summary>
        /// 是否是此牌是当前最大的牌
        /// </summary>
        public static bool IsMaxCard(List<int> allcards, int cardnum)
        {
            int cardkeyMax = 0;
            int cardkeyCur = 0;
            // Example: card number 14 gives 14 % 13 + 1 = 2, lifted to 15; card 13 gives 1, lifted
            // to 14.
            cardkeyCur = cardnum % 13 + 1;
            if (cardkeyCur < 3) cardkeyCur += 13;
            for (int i = 0; i < allcards.Count; i++)
            {
                cardkeyMax = (allcards[i]) % 13 + 1;
                if (cardkeyMax < 3) cardkeyMax += 13;
                // Only a strictly higher rank fails the test; an equal rank elsewhere still
                // returns true, and an empty list returns true.
                if (cardkeyMax > cardkeyCur)
                {
                    //还有比当前牌大的牌
                    return false;
                }


            }
            return true;
        }
        /// <summary>
        /// Finds the longest run of at least five consecutive ranks in the hand, ending no higher
        /// than 14, and returns one card per rank, or null when there is none.
        /// </summary>
        public static List<int> GetStreakList(List<int> allcards){
            Dictionary<int, List<int>> cardsdic = new Dictionary<int, List<int>>();
            Dictionary<int, int> cardsstat = new Dictionary<int, int>();
            List<int> cardkes = new List<int>();

            int cardkeyMax = 0;
            int cardnum = 0;

            for (int i = 0; i < allcards.Count; i++)
            {
                cardnum = allcards[i];
                cardkeyMax = cardnum % 13 + 1;
                if (cardkeyMax < 3) cardkeyMax += 13;
                if (!cardsdic.ContainsKey(cardkeyMax))
                {
                    cardsdic.Add(cardkeyMax, new List<int>());
                    cardsstat.Add(cardkeyMax, 0);
                    cardkes.Add(cardkeyMax);
                }
                cardsdic[cardkeyMax].Add(cardnum);
                cardsstat[cardkeyMax] += 1;
            }

            cardkes.Sort();
            // Fewer than five distinct ranks cannot form a run, so null is returned before
            // searching.
            if (cardkes.Count < 5)
            {
                return null;
            }

            List<int> startIndexsNum = null;
            List<int> currentIndexNum = null;
            int shunziLength = 0;

            // Tries run lengths 5, 6 and so on, keeping the last length that still matched; the
            // first length with no match ends the loop, and if length 5 already fails the method
            // returns null. Example: ranks 3,4,5,6,7,9 match at length 5 from 3 and fail at 6, so
            // 3 to 7 is kept.
            for(int i=5;i<= cardkes.Count;i++){
                currentIndexNum = FindShunzi(cardkes, 0, i);
                if (currentIndexNum == null || currentIndexNum.Count == 0)
                {
                    if(startIndexsNum != null)
                        break;
                    return null;
                }
                startIndexsNum = currentIndexNum;
                shunziLength = i;
            }

            List<int> result = new List<int>();
            if (startIndexsNum != null && startIndexsNum.Count > 0)
            {
                // Uses the lowest starting rank found and takes the first card collected for each
                // rank in the run.
                for(int i=0;i< shunziLength; i++)
                    result.Add(cardsdic[startIndexsNum[0] + i][0]);
            }
            return result;
        }

        /// <summary>
        /// 三带一排序 优先排序三个的
        /// </summary>
        public static Queue<int> SortSandai(List<int> allcards)
        {
            Dictionary<int, List<int>> cardsdic = new Dictionary<int, List<int>>();
            //牌值统计
            Dictionary<int, int> cardsstat = new Dictionary<int, int>();
            List<int> cardkes = new List<int>();

            int cardkeyMax = 0;
            foreach (int c in allcards)
            {
                // Numbers above 51 keep their raw value as key, so 52 and 53 group apart from
                // ranked cards instead of folding into 14 and 15.
                if (c > 51)
                {
                    cardkeyMax = c;
                }
                else
                {
                    cardkeyMax = (c) % 13 + 1;
                }

                if (cardkeyMax < 3) cardkeyMax += 13;
                if (!cardsdic.ContainsKey(cardkeyMax))
                {
                    cardsdic.Add(cardkeyMax, new List<int>());
                    cardsstat.Add(cardkeyMax, 0);
                    cardkes.Add(cardkeyMax);
                }
                cardsdic[cardkeyMax].Add(c);
                cardsstat[cardkeyMax] += 1;
            }

            cardkes.Sort();

            List<int> indexnum = new List<int>();
            Queue<int> returnQueue = new Queue<int>();

            int cardkey = 0;
            //飞机
            int count = 0;
            // When the whole set reads as a run of triples, the first three collected cards of
            // each rank in the run lead the queue, lowest rank first.
            if (IsFeiji(cardsstat, cardkes, out cardkey, out count))
            {
                for (int i = 0; i < count; i++)
                {
                    returnQueue.Enqueue(cardsdic[cardkey + i][0]);
                    returnQueue.Enqueue(cardsdic[cardkey + i][1]);
                    returnQueue.Enqueue(cardsdic[cardkey + i][2]);
                }
            }
            else
            {
                // Otherwise every rank holding three or more cards contributes its first three
                // cards in ascending rank order; a rank with four leaves its fourth card for the
                // tail.
                indexnum = FindSandai(cardsstat, 0);
                for (int i = 0; i < indexnum.Count; i++)
                {
                    returnQueue.Enqueue(cardsdic[indexnum[i]][0]);
                    returnQueue.Enqueue(cardsdic[indexnum[i]][1]);
                    returnQueue.Enqueue(cardsdic[indexnum[i]][2]);
                }
            }

            // The remaining cards follow in input order; the Contains check also drops any
            // repeated card number.
            foreach (int c in allcards)
            {
                if (!returnQueue.Contains(c))
                {
                    returnQueue.Enqueue(c);
                }
            }
            return returnQueue;
        }

        /// <summary>
        /// 顺子的排序 优先尾牌
        /// </summary>
        public static Queue<int> SortShunzi(List<int> allcards)
        {
            Dictionary<int, List<int>> cardsdic = new Dictionary<int, List<int>>();
            //牌值统计
            Dictionary<int, int> cardsstat = new Dictionary<int, int>();
            List<int> cardkes = new List<int>();

            int cardkeyMax = 0;
            foreach (int c in allcards)
            {
                cardkeyMax = (c) % 13 + 1;
                if (cardkeyMax < 3) cardkeyMax += 13;
                if (!cardsdic.ContainsKey(cardkeyMax))
                {
                    cardsdic.Add(cardkeyMax, new List<int>());
                    cardsstat.Add(cardkeyMax, 0);
                    cardkes.Add(cardkeyMax);
                }
                cardsdic[cardkeyMax].Add(c);
                cardsstat[cardkeyMax] += 1;
            }

            cardkes.Sort();
            
            bool f = false;
            // Rank keys are distinct, so this moves the element at index 0 to the end once when
            // rank 15 is present; the caller's list is modified in place.
            foreach (int c in cardkes)
            {
                if (c == CARDKEYE)
                {
                    int first = allcards[0];
                    allcards.RemoveAt(0);
                    allcards.Add(first);
                    f = true;
                }
            }
            if (f)
            {
                // Rank 14 triggers a second rotation only when rank 15 was present, so with both
                // the first two elements move to the end in order, e.g. [a,b,c,d,e] becomes
                // [c,d,e,a,b].
                foreach (int c in cardkes)
                {
                    if (f && c == CARDKEYA)
                    {
                        int first = allcards[0];
                        allcards.RemoveAt(0);
                        allcards.Add(first);
                    }
                }
            }

            // Builds the queue from the rotated list, skipping repeated numbers.
            Queue<int> returnQueue = new Queue<int>();
            foreach (int c in allcards)
            {
                if (!returnQueue.Contains(c))
                {
                    returnQueue.Enqueue(c);
                }
            }
            return returnQueue;
        }
        /// <summary>
        /// 提示时计算炸弹个数
        /// </summary>
        public static int FindZhadanNum(List<int> allcards)
        {
            Dictionary<int, List<int>> cardsdic = new Dictionary<int, List<int>>();
            //牌值统计
            Dictionary<int, int> cardsstat = new Dictionary<int, int>();
            List<int> cardkes = new List<int>();
            int cardkeyMax = 0;
            bool hasSmallJoker = false;
            bool hasLargeJoker = false;
            foreach (int c in allcards)
            {
                // Numbers 52 and 53 are kept out of the rank grouping and only flagged.
                if (c == 52)
                {
                    hasSmallJoker = true;
                    continue;
                }
                if (c == 53)
                {
                    hasLargeJoker = true;
                    continue;
                }
                cardkeyMax = (c) % 13 + 1;
                if (cardkeyMax < 3) cardkeyMax += 13;
                if (!cardsdic.ContainsKey(cardkeyMax))
                {
                    cardsdic.Add(cardkeyMax, new List<int>());
                    cardsstat.Add(cardkeyMax, 0);
                    cardkes.Add(cardkeyMax);
                }
                cardsdic[cardkeyMax].Add(c);
                cardsstat[cardkeyMax] += 1;
            }
            cardkes.Sort();
            // Counts ranks with exactly four cards; the threshold 2 is below every rank key, so no
            // four is excluded.
            int zhakNum = FindZhadan(cardsstat, 2).Count;
            // Having both 52 and 53 adds one more to the count.
            if (hasLargeJoker && hasSmallJoker)
            {
                zhakNum++;
            }
            return zhakNum;
        }

        /// <summary>
        /// 主动拆牌规则
        /// </summary>
        public static List<List<int>> Tips(List<int> allcards, List<int> upcards)
        {
            //牌值集合
            Dictionary<int, List<int>> cardsdic = new Dictionary<int, List<int>>();
            //牌值统计
            Dictionary<int, int> cardsstat = new Dictionary<int, int>();
            List<int> cardkes = new List<int>();

            int cardkeyMax = 0;
            foreach (int c in allcards)
            {
                cardkeyMax = (c) % 13 + 1;
                if (cardkeyMax < 3) cardkeyMax += 13;
                if (!cardsdic.ContainsKey(cardkeyMax))
                {
                    cardsdic.Add(cardkeyMax, new List<int>());
                    cardsstat.Add(cardkeyMax, 0);
                    cardkes.Add(cardkeyMax);
                }
                cardsdic[cardkeyMax].Add(c);
                cardsstat[cardkeyMax] += 1;
            }
            cardkes.Sort();

            // Stays empty when there is no previous play, so a lead gets no hints.
            List<List<int>> returnNum = new List<List<int>>();
            int cardkey;
            int count;
            int cardtype;
            if (upcards != null && upcards.Count > 0)
            {
                // Classifies the previous play; cardkey is its comparison rank and count its run
                // length.
                cardtype = GetCardType(upcards, out cardkey, out count);
                int zhakValue = 0;
                // Only a previous bomb raises the bomb threshold; for any other type, including an
                // unrecognised one, every four-of-a-kind in the hand is offered after the
                // type-specific hints.
                if (cardtype == ZHADANCARD)
                {
                    zhakValue = cardkey;
                }
                List<int> zhaIndex = FindZhadan(cardsstat, zhakValue);

                if (cardtype == DANCARD)
                {
                    // FindDan yields each distinct rank above cardkey in ascending order, so each
                    // hint is one card from a higher rank, which may be split off a pair or a
                    // four.
                    List<int> indexDan = FindDan(cardkes, cardkey);
                    for (int i = 0; i < indexDan.Count; i++)
                    {
                        List<int> tempNum = new List<int>();
                        tempNum.Add(cardsdic[indexDan[i]][0]);
                        returnNum.Add(tempNum);
                    }
                }
                else if (cardtype == YIDUICARD)
                {
                    // Each hint takes the first two cards of a rank holding at least two cards
                    // above the previous pair.
                    List<int> indexDui = FindDui(cardsstat, cardkey);
                    for (int i = 0; i < indexDui.Count; i++)
                    {
                        List<int> tempNum = new List<int>();
                        tempNum.Add(cardsdic[indexDui[i]][0]);
                        tempNum.Add(cardsdic[indexDui[i]][1]);
                        returnNum.Add(tempNum);
                    }
                }
                else if (cardtype == SANDAIER)
                {
                    List<int> indexsandaier = FindSandai(cardsstat, cardkey);
                    // Triple hints are only built when the hand holds at least five cards.
                    if (allcards.Count >= 5)
                    {
                        for (int i = 0; i < indexsandaier.Count; i++)
                        {
                            List<int> tempNum = new List<int>();
                            tempNum.Add(cardsdic[indexsandaier[i]][0]);
                            tempNum.Add(cardsdic[indexsandaier[i]][1]);
                            tempNum.Add(cardsdic[indexsandaier[i]][2]);

                            // Extra cards come from the other ranks, lowest rank first, and
                            // filling stops once the hint holds five cards.
                            foreach (int c in cardkes)
                            {
                                if (!cardsdic.ContainsKey(c) || c == indexsandaier[i])
                                {
                                    continue;
                                }
                                for (int j = 0; j < cardsdic[c].Count; j++)
                                {
                                    tempNum.Add(cardsdic[c][j]);
                                    if (tempNum.Count == 5)
                                        break;
                                }
                                if (tempNum.Count == 5)
                                    break;
                            }

                            returnNum.Add(tempNum);
                        }
                    }
                }
                else if (cardtype == SHUNZICARD)
                {
                    // Looks for runs of the previous straight's length that start above its key
                    // and end no higher than 14; each hint takes one card per rank.
                    List<int> indexShunzi = FindShunzi(cardkes, cardkey, upcards.Count);
                    for (int i = 0; i < indexShunzi.Count; i++)
                    {
                        List<int> tempNum = new List<int>();
                        for (int j = 0; j < upcards.Count; j++)
                        {
                            tempNum.Add(cardsdic[indexShunzi[i] + j][0]);
                        }
                        returnNum.Add(tempNum);
                    }
                }
                else if (cardtype == ERDUICARD)
                {
                    // The run length is half the previous play's card count; each hint takes two
                    // cards per rank.
                    List<int> indexLiandui = FindLianDui(cardsstat, cardkes, cardkey, upcards.Count / 2);
                    for (int i = 0; i < indexLiandui.Count; i++)
                    {
                        List<int> tempNum = new List<int>();
                        for (int j = 0; j < upcards.Count / 2; j++)
                        {
                            tempNum.Add(cardsdic[indexLiandui[i] + j][0]);
                            tempNum.Add(cardsdic[indexLiandui[i] + j][1]);
                        }
                        returnNum.Add(tempNum);
                    }
                }
                else if (cardtype == ERSANSHUNCARD)
                {
                    // The run length is recomputed as the previous play's card count divided by
                    // five, replacing the count from GetCardType. Example: a ten-card previous
                    // play gives a run of 2, six triple cards plus four extras.
                    count = upcards.Count / 5;
                    List<int> indexLianshun = FindFeiji(cardsstat, cardkes, cardkey, count);
                    for (int i = 0; i < indexLianshun.Count; i++)
                    {
                        List<int> tempNum = new List<int>();
                        for (int j = 0; j < count; j++)
                        {
                            tempNum.Add(cardsdic[indexLianshun[i] + j][0]);
                            tempNum.Add(cardsdic[indexLianshun[i] + j][1]);
                            tempNum.Add(cardsdic[indexLianshun[i] + j][2]);
                        }
                        // Extras are taken from single-card ranks first, until the hint has as
                        // many cards as the previous play.
                        foreach (int c in cardkes)
                        {
                            if (cardsstat[c] == 1 && cardsdic.ContainsKey(c) && c != indexLianshun[i] && c != indexLianshun[i] + 1)
                            {
                                for (int j = 0; j < cardsdic[c].Count; j++)
                                {
                                    tempNum.Add(cardsdic[c][j]);
                                    if (tempNum.Count >= upcards.Count)
                                        break;
                                }
                                if (tempNum.Count >= upcards.Count)
                                    break;
                            }
                        }
                        if (tempNum.Count >= upcards.Count)
                        {
                            returnNum.Add(tempNum);
                        }
                        else
                        {
                            // If singles fall short, cards from ranks holding exactly two are
                            // added next, on top of the singles already taken.
                            foreach (int c in cardkes)
                            {
                                if (cardsstat[c] == 2 && cardsdic.ContainsKey(c) && c != indexLianshun[i] && c != indexLianshun[i] + 1)
                                {
                                    for (int j = 0; j < cardsdic[c].Count; j++)
                                    {
                                        tempNum.Add(cardsdic[c][j]);
                                        if (tempNum.Count >= upcards.Count)
                                            break;
                                    }
                                    if (tempNum.Count >= upcards.Count)
                                        break;
                                }
                            }
                            if (tempNum.Count >= upcards.Count)
                            {
                                returnNum.Add(tempNum);
                            }
                            else
                            {
                                // Last, cards come from other ranks holding three that lie outside
                                // the run by the range test here; a hint that still falls short is
                                // dropped.
                                foreach (int c in cardkes)
                                {
                                    if (cardsstat[c] == 3 && cardsdic.ContainsKey(c))
                                    {
                                        if (c < indexLianshun[i] || c > (indexLianshun[i] + count))
                                        {
                                            for (int j = 0; j < cardsdic[c].Count; j++)
                                            {
                                                tempNum.Add(cardsdic[c][j]);
                                                if (tempNum.Count >= upcards.Count)
                                                    break;
                                            }
                                            if (tempNum.Count >= upcards.Count)
                                                break;
                                        }
                                    }
                                }
                                if (tempNum.Count >= upcards.Count)
                                {
                                    returnNum.Add(tempNum);
                                }
                            }
                        }


                    }
                }

                // Bomb hints come last, each being the rank's own grouped list of four cards.
                if (zhaIndex?.Count > 0)
                {
                    for (int i = 0; i < zhaIndex.Count; i++)
                    {
                        returnNum.Add(cardsdic[zhaIndex[i]]);
                    }
                }
            }


            return returnNum;
        }

        /// <summary>
        /// 牌型提示内容
        /// </summary>
        public static string ErrorCardsTipsMsg(List<int> allcards)
        {
            // Generic message returned when none of the specific checks below match.
            string tipsmsg = "选择的牌型不符合规则";

            Dictionary<int, List<int>> cardsdic = new Dictionary<int, List<int>>();
            //牌值统计
            Dictionary<int, int> cardsstat = new Dictionary<int, int>();
            List<int> cardkes = new List<int>();

            int cardkeyMax = 0;
            foreach (var c in allcards)
            {
                cardkeyMax = (c) % 13 + 1;
                if (cardkeyMax < 3) cardkeyMax += 13;
                if (!cardsdic.ContainsKey(cardkeyMax))
                {
                    cardsdic.Add(cardkeyMax, new List<int>());
                    cardsstat.Add(cardkeyMax, 0);
                    cardkes.Add(cardkeyMax);
                }
                cardsdic[cardkeyMax].Add(c);
                cardsstat[cardkeyMax] += 1;
            }
            cardkes.Sort();


            // Checks run in order and the first match decides the message; a set of 4 or 6 cards
            // holding a rank of exactly three gets the message about triples needing two extra
            // cards.
            if (allcards.Count == 6 || allcards.Count == 4)
            {
                foreach (var item in cardsstat)
                {
                    if (item.Value == 3)
                    {
                        return "三张必须带2张任意牌";
                    }
                }
            }

            if (allcards.Count > 5)
            {
                // Tries run lengths from the card count divided by three down to 2, so the longest
                // run of triples sets the number of extras named. Example: 333 444 5 has 7 cards,
                // 7 / 3 = 2, a run from 3 is found and the message asks for 4 extras.
                for (var i = allcards.Count / 3; i > 1; i--)
                {
                    if (FindFeiji(cardsstat, cardkes, 0, i).Count > 0)
                    {
                        return "飞机必须带" + (i * 2).ToString() + "张任意牌";
                    }
                }
            }
            // Sets of 5 to 8 cards holding a four-of-a-kind get the message that bombs carry no
            // extras.
            if (allcards.Count > 4 && allcards.Count < 9)
            {
                foreach (var item in cardsstat)
                {
                    if (item.Value == 4)
                    {
                        return "炸弹不允许带牌";
                    }
                }
            }

            return tipsmsg;
        }



        /// <summary>
        /// Decides whether cards may be played: as a lead when upcards is null or empty, otherwise
        /// against upcards; allcards is used only to compare its count with the play's count.
        /// </summary>
        public static bool CanSend(List<int> cards, List<int> upcards, List<int> allcards)
        {
            int cardkey;
            int count;
            
            int currentCardType = GetCardType(cards, out cardkey, out count);

            if (upcards == null || upcards.Count == 0)
            {
                if (currentCardType > WRONGCARD)
                {
                    // A triple lead with fewer than five cards is refused unless it uses up
                    // allcards entirely.
                    if (currentCardType == SANDAIER && cards.Count < 5 && cards.Count != allcards.Count)
                    {
                        return false;
                    }
                    if (currentCardType == ERSANSHUNCARD)
                    {
                        // A run of triples as a lead passes when its count is a multiple of five
                        // with at least count / 5 triples, or when it is shorter than five per
                        // triple and equals allcards' count. Example: 333 444 5 6 7 8 is 10 cards
                        // with a run of 2, so it passes.
                        if ((cards.Count % 5) == 0 && count >= (cards.Count / 5))
                        {
                            return true;
                        }
                        else if (cards.Count < (count * 5) && (cards.Count == allcards.Count))
                        {
                            return true;
                        }
                        return false;
                    }

                    return true;
                }
            }

            // An unrecognised lead falls through to here; null upcards fails, while an empty list
            // classifies as WRONGCARD, matches no branch below and ends in false.
            if (upcards == null)
            {
                return false;
            }

            int upcardkey;
            int upcount;
            //上一手牌型
            var upcardtype = GetCardType(upcards, out upcardkey, out upcount);
            // A bomb beats any previous play that is not a bomb, whatever the card counts.
            if (upcardtype != ZHADANCARD)
            {
                if (currentCardType == ZHADANCARD)
                {
                    return true;
                }
            }

            if (upcardtype == DANCARD)
            {
                if (currentCardType == DANCARD && cardkey > upcardkey)
                {
                    return true;
                }
            }
            else if (upcardtype == YIDUICARD)
            {
                if (currentCardType == YIDUICARD && cardkey > upcardkey)
                {
                    return true;
                }
            }
            else if (upcardtype == SANDAIER)
            {
                // Against a triple only a five-card play is considered, since a bomb was already
                // accepted above.
                if (cards.Count != 5)
                {
                    return false;
                }
                if (currentCardType == SANDAIER && cardkey > upcardkey)
                {
                    return true;
                }
            }
            else if (upcardtype == SHUNZICARD)
            {
                // Straights must match the previous length; the lowest straights carry keys 1 or 2
                // from IsShunzi, so any straight starting at 3 or above beats them.
                if (currentCardType == SHUNZICARD && cards.Count != upcards.Count)
                {
                    return false;
                }
                if (currentCardType == SHUNZICARD && cardkey > upcardkey)
                {
                    return true;
                }
            }
            else if (upcardtype == ERDUICARD)
            {
                if (cards.Count != upcards.Count)
                {
                    return false;
                }
                if (currentCardType == ERDUICARD && cardkey > upcardkey)
                {
                    return true;
                }
            }
            else if (upcardtype == ERSANSHUNCARD)
            {
                // count becomes the previous play's card count divided by five and is compared
                // with the previous play's own run length; the play must also start higher and
                // have the same number of cards.
                count = upcards.Count / 5;
                if (currentCardType == ERSANSHUNCARD && count >= upcount && cardkey > upcardkey)
                {
                    if (cards.Count == upcards.Count)
                    {
                        return true;
                    }
                    return false;
                }
            }
            else if (upcardtype == ZHADANCARD)
            {
                // Bombs compare by rank only.
                if (currentCardType == ZHADANCARD && cardkey > upcardkey)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// 牌型类型val即为牌值
        /// 飞机和连窜飞机keyvalue为起始牌，feijicount为飞机数，
        /// </summary>
        public static int GetCardType(List<int> cards, out int keyvalue, out int feijicount)
        {
            feijicount = 0;
            keyvalue = 0;
            //牌值集合
            Dictionary<int, List<int>> cardsdic = new Dictionary<int, List<int>>();
            //牌值统计
            Dictionary<int, int> cardsstat = new Dictionary<int, int>();
            List<int> cardkes = new List<int>();
            int cardkeyMax = 0;
            foreach (var c in cards)
            {
                cardkeyMax = (c) % 13 + 1;
                if (cardkeyMax < 3) cardkeyMax += 13;
                if (!cardsdic.ContainsKey(cardkeyMax))
                {
                    cardsdic.Add(cardkeyMax, new List<int>());
                    cardsstat.Add(cardkeyMax, 0);
                    cardkes.Add(cardkeyMax);
                }
                cardsdic[cardkeyMax].Add(c);
                cardsstat[cardkeyMax] += 1;
            }
            cardkes.Sort();

            // The private overload needs the grouped counts, the sorted distinct ranks and the raw
            // cards.
            return GetCardType(cardsstat, cardkes, cards, out keyvalue, out feijicount);
        }

        //当前牌大的单牌
        private static List<int> FindDan(List<int> cardkeys, int cardvalue)
        {
            List<int> returnNum = new List<int>();
            for (int i = 0; i < cardkeys.Count; i++)
            {
                // Ranks come in the caller's order; Tips passes them sorted, so results ascend.
                if (cardkeys[i] > cardvalue)
                {
                    returnNum.Add(cardkeys[i]);
                }
            }
            return returnNum;
        }
        /// <summary>
        /// Returns ranks holding two or more cards above cardvalue, sorted ascending; ranks with
        /// three or four count too.
        /// </summary>
        private static List<int> FindDui(Dictionary<int, int> cardsStat, int cardvalue)
        {
            List<int> returnNum = new List<int>();
            foreach (var item in cardsStat)
            {
                if (item.Value >= 2)
                {
                    if (item.Key > cardvalue)
                    {
                        returnNum.Add(item.Key);
                    }
                }
            }
            returnNum.Sort();
            return returnNum;
        }
        /// <summary>
        /// Returns the starting rank of each run of count consecutive ranks that starts above
        /// cardvalue, with every rank holding at least two cards.
        /// </summary>
        private static List<int> FindLianDui(Dictionary<int, int> cardsStat, List<int> cardkeys, int cardvalue, int count)
        {
            List<int> returnNum = new List<int>();

            // A run to beat that already reaches 14 has nothing above it, so the search is
            // skipped. Example: cardvalue 13 with count 2 gives 14 and returns an empty list.
            if (cardvalue + count - 1 >= CARDKEYA)
            {
                return returnNum;
            }

            for (int i = 0; i < cardkeys.Count; i++)
            {
                // Because cardkeys is sorted and distinct, an end key equal to start + count - 1
                // proves the ranks between are consecutive.
                if (cardkeys[i] > cardvalue &&
                   i + count - 1 < cardkeys.Count &&
                   cardkeys[i + count - 1] == cardkeys[i] + count - 1)
                {
                    bool isAllMach = true;
                    for (int j = i; j < i + count; j++)
                    {
                        if (cardsStat[cardkeys[j]] < 2)
                        {
                            isAllMach = false;
                            break;
                        }
                    }
                    if (isAllMach)
                    {
                        returnNum.Add(cardkeys[i]);
                    }
                }
            }
            return returnNum;
        }
        /// <summary>
        /// Returns ranks holding three or more cards above cardvalue, sorted ascending.
        /// </summary>
        private static List<int> FindSandai(Dictionary<int, int> cardsStat, int cardvalue)
        {
            List<int> returnNum = new List<int>();
            foreach (var item in cardsStat)
            {
                if (item.Value >= 3)
                {
                    if (item.Key > cardvalue)
                    {
                        returnNum.Add(item.Key);
                    }
                }
            }
            returnNum.Sort();
            return returnNum;
        }
        /// <summary>
        /// Same search as FindLianDui, except every rank in the run must hold exactly three cards,
        /// so a four breaks the run.
        /// </summary>
        private static List<int> FindFeiji(Dictionary<int, int> cardsStat, List<int> cardkeys, int cardvalue, int count)
        {
            List<int> returnNum = new List<int>();

            if (cardvalue + count - 1 >= CARDKEYA)
            {
                return returnNum;
            }

            for (int i = 0; i < cardkeys.Count; i++)
            {
                if (cardkeys[i] > cardvalue &&
                   i + count - 1 < cardkeys.Count &&
                   cardkeys[i + count - 1] == cardkeys[i] + count - 1)
                {
                    bool isAllMach = true;
                    for (int j = i; j < i + count; j++)
                    {
                        if (cardsStat[cardkeys[j]] != 3)
                        {
                            isAllMach = false;
                            break;
                        }
                    }
                    if (isAllMach)
                    {
                        returnNum.Add(cardkeys[i]);
                    }
                }
            }
            return returnNum;
        }
        /// <summary>
        /// Returns starting ranks of runs of count consecutive distinct ranks above cardvalue that
        /// end no higher than 14, so rank 15 never joins a run found here; card counts per rank are
        /// not checked.
        /// </summary>
        private static List<int> FindShunzi(List<int> cardkeys, int cardvalue, int count)
        {
            List<int> returnNum = new List<int>();

            if (cardvalue + count - 1 >= CARDKEYA)
            {
                return returnNum;
            }

            for (int i = 0; i < cardkeys.Count; i++)
            {
                if (cardkeys[i] > cardvalue
                &&
                  i + count - 1 < cardkeys.Count &&
                  cardkeys[i + count - 1] == cardkeys[i] + count - 1 && (cardkeys[i] + count - 1) <= CARDKEYA)
                {
                    returnNum.Add(cardkeys[i]);
                }
            }
            return returnNum;
        }
        /// <summary>
        /// Returns ranks holding exactly four cards above cardvalue, sorted ascending.
        /// </summary>
        private static List<int> FindZhadan(Dictionary<int, int> cardsStat, int cardvalue)
        {
            List<int> returnNum = new List<int>();
            foreach (var item in cardsStat)
            {
                if (item.Value == 4)
                {
                    if (item.Key > cardvalue)
                    {
                        returnNum.Add(item.Key);
                    }
                }
            }
            returnNum.Sort();
            return returnNum;
        }


        private static int GetCardType(Dictionary<int, int> cardsStat, List<int> cardkeys, List<int> cards, out int keyvalue, out int feijicount)
        {
            keyvalue = 0;
            feijicount = 0;
            // No cards gives WRONGCARD with both out values at 0.
            if (cardsStat == null || cardsStat.Count == 0)
            {
                return WRONGCARD;
            }
            // With one rank, 1, 2 or 4 cards give single, pair or bomb, and exactly three cards
            // count as SANDAIER on their own; any other count falls through to WRONGCARD.
            if (cardsStat.Count == 1)
            {
                foreach (var item in cardsStat)
                {
                    if (cardsStat[item.Key] == 1)
                    {
                        keyvalue = item.Key;
                        return DANCARD;
                    }
                    else if (cardsStat[item.Key] == 2)
                    {
                        keyvalue = item.Key;
                        return YIDUICARD;
                    }
                    else if (cardsStat[item.Key] == 3 && cards.Count == 3)
                    {
                        keyvalue = item.Key;
                        return SANDAIER;
                    }
                    else if (cardsStat[item.Key] == 4)
                    {
                        keyvalue = item.Key;
                        return ZHADANCARD;
                    }
                }
            }
            // Multi-rank checks run in a fixed order and the first match wins: run of pairs,
            // straight, triple with up to two extras (3 to 5 cards), then run of triples for 6 or
            // more cards.
            if (cardkeys.Count > 1)
            {
                if (cards.Count >= 4 && IsLianDui(cardsStat, cardkeys, out keyvalue))
                {
                    return ERDUICARD;
                }
                if (cards.Count >= 5 && IsShunzi(cardsStat, cardkeys, out keyvalue))
                {
                    return SHUNZICARD;
                }
                if (cards.Count >= 3 && cards.Count <= 5 && IsSandai(cardsStat, cardkeys, out keyvalue))
                {
                    return SANDAIER;
                }
                else if (cards.Count >= 6 && IsFeiji(cardsStat, cardkeys, out keyvalue, out feijicount))
                {

                    // A run of n triples allows at most 5n cards. Example: 333 444 with four
                    // extras is 10 cards with n = 2 and is accepted.
                    if (cards.Count > (feijicount * 3 + feijicount * 2)) //不是合法的飞机组合  666 555 44
                    {
                        keyvalue = 0;
                        return WRONGCARD;
                    }


                    return ERSANSHUNCARD;
                }
            }

            return WRONGCARD;


        }

        /// <summary>
        /// 是否是连对
        /// </summary>
        public static bool IsLianDui(Dictionary<int, int> cardsStat, List<int> cardkeys, out int keyvalue)
        {
            // Ranks must form one gap-free range with exactly two cards in every rank; keyvalue is
            // the lowest rank. Example: 33 44 55 spans 5 - 3 + 1 = 3 ranks over 3 keys. Max and
            // Min throw on an empty list, so callers must pass at least one rank.
            keyvalue = 0;
            if (cardkeys.Max() - cardkeys.Min() + 1 == cardkeys.Count)
            {
                foreach (var item in cardsStat)
                {
                    if (item.Value != 2)
                    {
                        return false;
                    }
                }
                keyvalue = cardkeys.Min();
                return true;
            }
            return false;
        }

        /// <summary>
        /// 1. 3带2 不纯
        /// 2. 飞机带2  应该是没有 只会带1个
        /// </summary>
        private static bool IsSandai(Dictionary<int, int> cardsStat, List<int> cardkeys, out int keyvalue)
        {
            // keyvalue becomes a rank holding three or more cards; with three to five cards only
            // one rank can hold that many, and every key is at least 3, so a match always leaves
            // keyvalue above 0.
            keyvalue = 0;
            foreach (var item in cardsStat)
            {
                if (item.Value >= 3)
                {
                    keyvalue = item.Key;
                }
            }
            if (keyvalue > 0) return true;
            return false;

        }
        /// <summary>
        /// 是否是飞机 小 纯飞机 222 555 333
        /// </summary>
        private static bool IsFeiji(Dictionary<int, int> cardsStat, List<int> cardkeys, out int keyvalue, out int cardcount)
        {
            keyvalue = 0;
            cardcount = 0;
            // Only ranks with exactly three cards are collected, so a four-of-a-kind never forms
            // part of the run.
            List<int> list = new List<int>();
            foreach (var item in cardsStat)
            {
                if (item.Value == 3)
                {
                    list.Add(item.Key);
                }
            }
            list.Sort();
            if (list.Count < 2)
            {
                return false;
            }


            // totalcards is the size of the whole set, extras included.
            int totalcards = 0;

            foreach (int stat in cardsStat.Values)
            {
                totalcards += stat;
            }



            // First form: all triples are consecutive and the set holds 3, 4 or 5 cards per
            // triple. Example: 555 666 44 gives triples [5,6] and 8 cards, which is 2 × 4.
            if (list.Max() - list.Min() + 1 == list.Count &&
                    (list.Count * 3 == totalcards || list.Count * 4 == totalcards || list.Count * 5 == totalcards))  //两张或3张带下去      //555 666 777 888
            {
                cardcount = list.Count;
                keyvalue = list.Min();
                return true;
            }
            else if (totalcards % 5 == 0)
            {
                // Second form: with a total divisible by five, the lowest run of total / 5
                // consecutive triples is chosen and other triples count as extras; if total / 5
                // exceeds the triples found, nothing matches. Example: 333 444 666 7 has 10 cards,
                // needs a run of 2 and finds it at 3.
                int jiaotoper = totalcards / 5;
                for (int i = 0; i < list.Count; i++)
                {
                    if (i + jiaotoper - 1 < list.Count && list[i + jiaotoper - 1] == list[i] + jiaotoper - 1)
                    {
                        keyvalue = list[i];
                        cardcount = jiaotoper;
                        return true;
                    }
                }

            }

            return false;

        }





        /// <summary>
        /// 是否是顺子
        /// </summary>
        private static bool IsShunzi(Dictionary<int, int> cardsStat, List<int> cardkeys, out int keyvalue)
        {
            keyvalue = 0;
            // At least five distinct ranks are needed.
            if (cardkeys.Count < 5)
            {
                return false;
            }
            List<int> listTemp = null;
            // With both 15 and 14 present, each must be single and the ranks below 14 must start
            // at 3 with at least three of them, giving keyvalue 1. Example: keys 3,4,5,14,15 pass
            // with keyvalue 1.
            if (cardkeys.Contains(CARDKEYE) &&
                cardkeys.Contains(CARDKEYA))
            {
                if (cardsStat[CARDKEYE] != 1 || cardsStat[CARDKEYA] != 1)
                {
                    return false;
                }
                listTemp = new List<int>();
                for (int i = 0; i < cardkeys.Count; i++)
                {
                    if (cardkeys[i] < CARDKEYA)
                    {
                        listTemp.Add(cardkeys[i]);
                    }
                }
                if (listTemp.Count < 3 || listTemp.Min() != 3)
                {
                    return false;
                }
                keyvalue = 1;
            }
            else if (cardkeys.Contains(CARDKEYE))
            {
                // With 15 but not 14, the ranks below 14 must start at 3, giving keyvalue 2; e.g.
                // keys 3,4,5,6,15.
                listTemp = new List<int>();
                for (int i = 0; i < cardkeys.Count; i++)
                {
                    if (cardkeys[i] < CARDKEYA)
                    {
                        listTemp.Add(cardkeys[i]);
                    }
                }
                if (listTemp.Count < 3 || listTemp.Min() != 3)
                {
                    return false;
                }
                keyvalue = 2;
            }

            // Without 15 the full rank list is checked, so a run may end at 14 but not wrap
            // around.
            if (listTemp == null)
            {
                listTemp = cardkeys;
            }
            // Checked ranks must be gap-free with one card each; keyvalue 1 and 2 sit below every
            // ordinary start of 3 or more, so these straights rank lowest.
            if (listTemp.Max() - listTemp.Min() + 1 == listTemp.Count)
            {
                for (int i = 0; i < listTemp.Count; i++)
                {
                    if (cardsStat[listTemp[i]] != 1)
                    {
                        return false;
                    }
                }
                if (keyvalue == 0)
                {
                    keyvalue = listTemp.Min();
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// 找到所有炸弹
        /// </summary>
        public static List<int> FindZhadanList(List<int> allcards)
        {
            // Numbers 52 and 53 are skipped, so they never count toward a four.
            Dictionary<int, List<int>> cardsdic = new Dictionary<int, List<int>>();
            List<int> cardskeys = new List<int>();
            int cardkeyMax = 0;

            foreach (int c in allcards)
            {
                if (c != 52 && c != 53)
                {

                    cardkeyMax = (c) % 13 + 1;
                    if (cardkeyMax < 3) cardkeyMax += 13;
                    if (!cardsdic.ContainsKey(cardkeyMax))
                    {
                        cardsdic.Add(cardkeyMax, new List<int>());
                        cardskeys.Add(cardkeyMax);
                    }
                    cardsdic[cardkeyMax].Add(c);
                }
            }

            List<int> result = new List<int>();
            // All cards of each rank with exactly four are appended together, in the order the
            // dictionary yields its keys.
            foreach (int num in cardsdic.Keys)
            {
                if (cardsdic[num].Count == 4)
                {
                    for (int i = 0; i < cardsdic[num].Count; i++)
                    {
                        result.Add(cardsdic[num][i]);
                        
                    }
                }
            }
            
            return result;
        }


    }
}
