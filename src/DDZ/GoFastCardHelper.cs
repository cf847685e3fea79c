/*
 * Rule helpers for a card-shedding game, all static. Every public entry point first folds raw card
 * ids into rank keys: card % 13 + 1, with 1 and 2 lifted to 14 and 15, while ids 52 and 53 keep
 * their own value as the two jokers. It then groups the ids by key and counts them. GetCardType
 * turns a play into a numbered type plus a comparison key, CanSend uses that to decide whether a
 * selection may follow the previous play, and Tips lists plays from a hand that beat it. Bombs are
 * ranked apart by GetBombType and gathered by FindZhadan and FindAllZhadan. SortSandai and
 * SortShunzi change the list passed to them, and Tips refills one static list on each call.
 */
using System.Collections.Generic;
using System.Linq;
using System;
using UnityEngine;

namespace DDZ
{
    /// <summary>
    /// Holds only static members. The one piece of shared state is allTips, which every call to
    /// Tips reuses.
    /// </summary>
    public class GoFastCardHelper
    {
        /// <summary>
        /// Rank keys produced by the id mapping used throughout. Ids with card % 13 == 0 fold to 14
        /// (A) and ids with card % 13 == 1 fold to 15 (the 2), so keys 1 and 2 never come out of
        /// that mapping; the rest span 3..13.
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
        public const int CARDKEYK = 13;
        public const int CARDKEYA = 14;
        public const int CARDKEYE = 15; //2

        /// <summary>
        /// Jokers are compared by raw id, so both rank above every rank key (at most 15), and 53
        /// ranks above 52.
        /// </summary>
        public const int CARDKEYXW = 52;//小王
        public const int CARDKEYDW = 53;//大王

        /// <summary>
        /// 是否是最大的牌
        /// </summary>
        /// <param name="allcards"></param>
        /// <param name="cardnum"></param>
        /// <returns></returns>
        public static bool IsMaxCard(List<int> allcards, int cardnum)
        {
            // Returns false as soon as any card in allcards has a strictly higher key than
            // cardnum, and true otherwise. Equal keys are not higher, and an empty list gives
            // true. Example: cardnum 1 gives 1 % 13 + 1 = 2, lifted to 15, so only a joker (52 or
            // 53) in allcards makes the result false.
            int key1 = 0;
            int key2 = 0;
            key2 = cardnum % 13 + 1;
            // Jokers keep their raw ids 52 and 53 as keys, so they rank above every other card.
            if (key2 < 3)
            {
                key2 += 13;
            }
            // This test must follow the modulo step and overwrite its result. Without it, 52 would
            // fold to key 14 and 53 to key 15, ranking the jokers as an A and a 2.
            if (cardnum > 51)
            {
                key2 = cardnum;
            }
            // Each hand card is folded the same way as cardnum before the comparison, so ids of
            // equal rank from different suits compare equal.
            for (int j = 0; j < allcards.Count; j++)
            {
                key1 = allcards[j] % 13 + 1;
                if (key1 < 3)
                {
                    key1 += 13;
                }
                if (allcards[j] > 51)
                {
                    key1 = allcards[j];
                }
                if (key1 > key2)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// 得到顺子
        /// </summary>
        /// <param name="allcards">手上所有牌</param>
        /// <returns></returns>
        public static List<int> GetStreakList(List<int> allcards)
        {
            // Finds the longest run of at least five consecutive rank keys in the hand and returns
            // one card id per key of that run. If several runs share that length, the one with the
            // lowest start is taken. Returns null when the hand has fewer than five distinct keys
            // or no five-key run. 2s and jokers never join a run, because FindShunzi only accepts
            // runs ending at key 14.
            Dictionary<int, List<int>> cards = new Dictionary<int, List<int>>();
            Dictionary<int, int> cardsDictionary = new Dictionary<int, int>();
            List<int> cardkeys = new List<int>();
            int key = 0;
            int card = 0;
            for (int i = 0; i < allcards.Count; i++)
            {
                card = allcards[i];
                //转牌值 2 == 15 A == 14
                if (card > 51)
                {
                    key = card;
                }
                else
                {
                    key = card % 13 + 1;
                    if (key < 3)
                    {
                        key += 13;
                    }
                }
                // The first sight of a key creates its id list and a zero count and records the
                // key once in cardkeys. This keeps cardkeys free of duplicates, which FindShunzi
                // relies on when it tests consecutiveness by list position.
                if (!cards.ContainsKey(key))
                {
                    cards.Add(key, new List<int>());
                    cardsDictionary.Add(key, 0);
                    cardkeys.Add(key);
                }
                cards[key].Add(card);
                cardsDictionary[key] += 1;
            }
            // FindShunzi reads cardkeys[i + count - 1] as the end of a run, which only works on an
            // ascending list of distinct keys, so this sort must come before it.
            cardkeys.Sort();
            if (cardkeys.Count < 5)
                return null;

            List<int> shunzi = null;
            List<int> temp = null;
            int tempCount = 0;
            // Lengths grow from 5 upward, and a longer length replaces the kept result only while
            // FindShunzi still finds a run. Example: keys 3,4,5,6,7,8,10 give starts [3,4] at
            // length 5 and [3] at length 6, and nothing at length 7. The loop then breaks with
            // shunzi = [3] and tempCount = 6.
            for (int i = 5; i <= cardkeys.Count; i++)
            {
                temp = FindShunzi(cardkeys, 0, i);
                if (temp == null || temp.Count == 0)
                {
                    // An empty result at length 5 means the hand has no straight at all, hence
                    // null. An empty result at a longer length only ends the search and keeps the
                    // previous length.
                    if (shunzi != null)
                        break;
                    else
                        return null;
                }
                shunzi = temp;
                tempCount = i;
            }
            List<int> sortCards = new List<int>();
            if (shunzi != null && shunzi.Count > 0)
            {
                for (int k = 0; k < tempCount; k++)
                {
                    // shunzi[0] is the lowest start. Every key from shunzi[0] to shunzi[0] +
                    // tempCount - 1 exists in cards because the run was found among this hand's
                    // keys. Index [0] takes the first id seen for each key.
                    sortCards.Add(cards[shunzi[0] + k][0]);
                }
            }
            return sortCards;
        }

        /// <summary>
        /// Reorders a hand so the cards forming triples come first, then the remaining cards in
        /// their original order. If IsFeiji accepts the hand, the plane's triples are queued from
        /// its highest key down. Otherwise every key with three or more cards contributes its first
        /// three ids, lowest key first. allcards is changed in place: each queued id is overwritten
        /// with 999, and the final pass skips entries equal to 999.
        /// </summary>
        public static Queue<int> SortSandai(List<int> allcards)
        {
            Dictionary<int, List<int>> cards = new Dictionary<int, List<int>>();
            Dictionary<int, int> cardsDictionary = new Dictionary<int, int>();
            List<int> cardkeys = new List<int>();
            int key = 0;

            foreach (int card in allcards)
            {
                //转牌值 2 == 15 A == 14
                if (card > 51)
                {
                    key = card;
                }
                else
                {
                    key = card % 13 + 1;
                    if (key < 3)
                    {
                        key += 13;
                    }
                }

                // Same grouping as the other entry points: cards keeps the ids per key in hand
                // order, cardsDictionary their count, and cardkeys each key once.
                if (!cards.ContainsKey(key))
                {
                    cards.Add(key, new List<int>());
                    cardsDictionary.Add(key, 0);
                    cardkeys.Add(key);
                }
                cards[key].Add(card);
                cardsDictionary[key] += 1;
            }
            cardkeys.Sort();

            List<int> indexs = new List<int>();
            Queue<int> sortCards = new Queue<int>();

            int typeValue = 0;
            int feijiCount = 0;

            // IsFeiji returns the plane's lowest key in typeValue and its number of triples in
            // feijiCount. The plane therefore occupies keys typeValue through typeValue +
            // feijiCount - 1, and each of those keys exists in cards.
            if (IsFeiji(cardsDictionary, cardkeys, out typeValue, out feijiCount))
            {
                // Counting i down queues the highest triple first. Example: 3-3-3 4-4-4 with two
                // extra cards gives typeValue 3 and feijiCount 2, so the queue holds the three 4s,
                // then the three 3s, then the two extras.
                for (int i = feijiCount - 1; i >= 0; i--)
                {
                    // Each search stops at the first entry equal to the id and overwrites it. If
                    // the same id occurs twice, a later search for it therefore finds the next
                    // occurrence instead of the one already overwritten.
                    for (int j = 0; j < allcards.Count; j++)
                    {
                        if (allcards[j] == cards[typeValue + i][0])
                        {
                            allcards[j] = 999;
                            break;
                        }
                    }
                    for (int j = 0; j < allcards.Count; j++)
                    {
                        if (allcards[j] == cards[typeValue + i][1])
                        {
                            allcards[j] = 999;
                            break;
                        }
                    }
                    for (int j = 0; j < allcards.Count; j++)
                    {
                        if (allcards[j] == cards[typeValue + i][2])
                        {
                            allcards[j] = 999;
                            break;
                        }
                    }
                    sortCards.Enqueue(cards[typeValue + i][0]);
                    sortCards.Enqueue(cards[typeValue + i][1]);
                    sortCards.Enqueue(cards[typeValue + i][2]);
                }
            }
            else
            {
                // With cardvalue 0, FindSandai returns every key holding three or more cards, in
                // ascending order. For a group of four or more, only its first three ids move to
                // the front and the others stay in the tail.
                indexs = FindSandai(cardsDictionary, 0);

                for (int i = 0; i < indexs.Count; i++)
                {
                    for (int j = 0; j < allcards.Count; j++)
                    {
                        if (allcards[j] == cards[indexs[i]][0])
                        {
                            allcards[j] = 999;
                            break;
                        }
                    }
                    for (int j = 0; j < allcards.Count; j++)
                    {
                        if (allcards[j] == cards[indexs[i]][1])
                        {
                            allcards[j] = 999;
                            break;
                        }
                    }
                    for (int j = 0; j < allcards.Count; j++)
                    {
                        if (allcards[j] == cards[indexs[i]][2])
                        {
                            allcards[j] = 999;
                            break;
                        }
                    }
                    sortCards.Enqueue(cards[indexs[i]][0]);
                    sortCards.Enqueue(cards[indexs[i]][1]);
                    sortCards.Enqueue(cards[indexs[i]][2]);
                }
            }
            // Any card not claimed above keeps its relative position from the caller's list.
            foreach (int card in allcards)
            {
                if (card != 999)
                {
                    sortCards.Enqueue(card);
                }
            }

            return sortCards;
        }

        /// <summary>
        /// Moves the first element of allcards to its end when the hand contains a 2 (key 15), and
        /// moves the new first element again when it also contains an A (key 14). It then queues
        /// the ids, dropping repeats. The rotation works on list positions, not ranks, so the
        /// result depends on the order the caller passes, and allcards itself is rotated in place.
        /// Example: ranks passed as 2, A, 3, 4, 5 become 3, 4, 5, 2, A.
        /// </summary>
        public static Queue<int> SortShunzi(List<int> allcards)
        {
            Dictionary<int, List<int>> cards = new Dictionary<int, List<int>>();
            Dictionary<int, int> cardsDictionary = new Dictionary<int, int>();
            List<int> cardkeys = new List<int>();
            int key = 0;

            foreach (int card in allcards)
            {
                //转牌值 2 == 15 A == 14
                if (card > 51)
                {
                    key = card;
                }
                else
                {
                    key = card % 13 + 1;
                    if (key < 3)
                    {
                        key += 13;
                    }
                }

                if (!cards.ContainsKey(key))
                {
                    cards.Add(key, new List<int>());
                    cardsDictionary.Add(key, 0);
                    cardkeys.Add(key);
                }
                cards[key].Add(card);
                cardsDictionary[key] += 1;
            }
            cardkeys.Sort();

            bool is2Shunzi = false;
            // cardkeys holds each key once, so this loop rotates at most one element, and the one
            // below at most one more.
            foreach (var keyItem in cardkeys)
            {
                if (keyItem == 15)
                {
                    int value = allcards[0];
                    allcards.RemoveAt(0);
                    allcards.Add(value);
                    is2Shunzi = true;
                }
            }
            if (is2Shunzi)
            {
                foreach (var keyItem in cardkeys)
                {
                    if (is2Shunzi && keyItem == 14)
                    {
                        int value = allcards[0];
                        allcards.RemoveAt(0);
                        allcards.Add(value);
                    }
                }
            }
            Queue<int> sortCards = new Queue<int>();
            // Queue.Contains is a linear scan, so an id that appears more than once in allcards is
            // queued only at its first position.
            foreach (var itemCard in allcards)
            {
                if (!sortCards.Contains(itemCard))
                    sortCards.Enqueue(itemCard);
            }
            return sortCards;
        }

        /// <summary>
        /// Counts the bombs in a hand as FindZhadan sees them when there is no bomb to beat. That
        /// is one per key holding four to eight cards, plus one for the jokers when there are two,
        /// three or four of them. The per-key counts are handed back through cardsDictionary, so
        /// the caller can reuse them without grouping again.
        /// </summary>
        public static int FindZhadanNum(List<int> allcards, out Dictionary<int, int> cardsDictionary)
        {
            Dictionary<int, List<int>> cards = new Dictionary<int, List<int>>();
            Dictionary<int, int> cardsDic = new Dictionary<int, int>();
            List<int> cardkeys = new List<int>();
            int key = 0;
            foreach (int card in allcards)
            {
                //转牌值 2 == 15 A == 14
                if (card > 51)
                {
                    key = card;
                }
                else
                {
                    key = card % 13 + 1;
                    if (key < 3)
                    {
                        key += 13;
                    }
                }
                if (!cards.ContainsKey(key))
                {
                    cards.Add(key, new List<int>());
                    cardsDic.Add(key, 0);
                    cardkeys.Add(key);
                }
                cards[key].Add(card);
                cardsDic[key] += 1;
            }
            cardkeys.Sort();
            cardsDictionary = cardsDic;
            return FindZhadan(cardsDic, 0).Count;
        }

        /// <summary>
        /// Result list shared by every Tips call. Tips clears it first and returns this same
        /// instance, so a list returned earlier is emptied and refilled by the next call and must
        /// be copied if it has to survive that.
        /// </summary>
        private static List<List<int>> allTips = new List<List<int>>();

        /// <summary>
        /// 提示
        /// </summary>
        /// <param name="allcards"></param>
        /// <param name="upcards"></param>
        /// <returns></returns>
        public static List<List<int>> Tips(List<int> allcards, List<int> upcards)
        {
            // Lists candidate plays from allcards that beat upcards, each as a list of card ids.
            // For a non-bomb play it adds same-type plays first, lowest first, then every bomb
            // that qualifies; for a bomb only stronger bombs are listed. Bomb ranks are removed
            // from the grouping before the same-type search, so ordinary suggestions never split a
            // bomb. With null or empty upcards the list comes back empty. For play types without a
            // branch below, such as 3, 4, 8 and 9, only bombs are offered.
            Dictionary<int, List<int>> cards = new Dictionary<int, List<int>>();
            Dictionary<int, int> cardsDic = new Dictionary<int, int>();
            List<int> cardkeys = new List<int>();
            int key = 0;
            foreach (int card in allcards)
            {
                //转牌值 2 == 15 A == 14
                if (card > 51)
                {
                    key = card;
                }
                else
                {
                    key = card % 13 + 1;
                    if (key < 3)
                    {
                        key += 13;
                    }
                }
                if (!cards.ContainsKey(key))
                {
                    cards.Add(key, new List<int>());
                    cardsDic.Add(key, 0);
                    cardkeys.Add(key);
                }
                cards[key].Add(card);
                cardsDic[key] += 1;
            }
            cardkeys.Sort();
            // Clearing here, before any additions, is what discards the previous call's tips from
            // the shared list.
            allTips.Clear();
            //确定牌型和键值
            int keyvalue = 0;
            int feijiCount = 0;
            int cardtype = 0;
            if (upcards != null && upcards.Count > 0)
            {
                // keyvalue is the comparison key of the play to beat. Each search below only
                // accepts keys or run starts strictly above it.
                cardtype = GetCardType(upcards, out keyvalue, out feijiCount);
                int bombTypeVaule = 0;
                int bombType = 0;
                // When the play to beat is itself a bomb, its bomb type and key restrict
                // FindZhadan to stronger bombs. Otherwise both stay 0 and every bomb in the hand
                // qualifies.
                if (cardtype == 13)
                {
                    bombType = GetBombType(upcards, out bombTypeVaule);
                }
                // zhadan holds rank keys in weakest-first order, with 52 marking a joker bomb.
                List<int> zhadan = FindZhadan(cardsDic, bombTypeVaule, bombType);
                List<List<int>> strc = new List<List<int>>();
                if (zhadan != null && zhadan.Count > 0)
                {
                    for (int i = 0; i < zhadan.Count; i++)
                    {
                        // 52 is FindZhadan's marker for the joker bomb, so the tip gathers every
                        // joker in the hand, 52s before 53s, rather than only the ids under key
                        // 52.
                        if (zhadan[i] == 52)
                        {
                            List<int> dw = new List<int>();
                            if (cardsDic.ContainsKey(52)) {
                                for(int j = 0;j < cardsDic[52];j++) {
                                    dw.Add(52);
                                }
                            }
                            if (cardsDic.ContainsKey(53))
                            {
                                for (int j = 0; j < cardsDic[53]; j++)
                                {
                                    dw.Add(53);
                                }
                            }
                            strc.Add(dw);
                        }
                        else
                        {
                            // For a rank bomb the tip is the whole id list of that key, so a group
                            // of five offers all five cards.
                            strc.Add(cards[zhadan[i]]);
                        }
                            
                    }
                }
                
                // FindAllZhadan lists every bomb in the hand regardless of the table. Removing
                // those keys from all three structures stops the same-type searches below from
                // taking cards out of a bomb. Example: with four 9s in hand, no single or pair of
                // 9 is offered.
                List<int> zhadankey = FindAllZhadan(cardsDic);
                foreach (var item in zhadankey)
                {
                    if (item == 52)
                    {
                        // When the marker is 52, both joker keys are dropped together, so no joker
                        // is offered as a single either.
                        cards.Remove(item);
                        cardsDic.Remove(item);
                        cardkeys.Remove(item);
                        if (cards.ContainsKey(53))
                        {
                            cards.Remove(53);
                        }
                        if (cardsDic.ContainsKey(53))
                        {
                            cardsDic.Remove(53);
                        }
                        if (cardkeys.Contains(53))
                        {
                            cardkeys.Remove(53);
                        }
                    }
                    else
                    {
                        // Remove is followed at once by break. This leaves the foreach before the
                        // changed collection is read again, which would otherwise make Dictionary
                        // and List enumeration throw.
                        foreach (var itemKey in cards.Keys)
                        {
                            if (itemKey == item)
                            {
                                cards.Remove(itemKey);
                                break;
                            }
                        }
                        foreach (var itemKey in cardsDic.Keys)
                        {
                            if (itemKey == item)
                            {
                                cardsDic.Remove(itemKey);
                                break;
                            }
                        }
                        foreach (var itemKey in cardkeys)
                        {
                            if (itemKey == item)
                            {
                                cardkeys.Remove(itemKey);
                                break;
                            }
                        }
                    }
                }
                // Singles: FindDan gives keys above keyvalue that hold exactly one card first,
                // then keys holding more, so breaking up a pair or triple is suggested last.
                if (cardtype == 1)
                {
                    List<int> indexs = FindDan(cardsDic, keyvalue);
                    for (int i = 0; i < indexs.Count; i++)
                    {
                        List<int> sortcards = new List<int>();
                        sortcards.Add(cards[indexs[i]][0]);
                        allTips.Add(sortcards);
                    }
                }
                else if (cardtype == 2)
                {
                    // Pairs: FindDui gives exact pairs first, then larger groups, both ascending.
                    // Joker keys are never offered as a pair here.
                    List<int> indexs = FindDui(cardsDic, keyvalue);
                    for (int i = 0; i < indexs.Count; i++)
                    {
                        List<int> sortcards = new List<int>();
                        sortcards.Add(cards[indexs[i]][0]);
                        sortcards.Add(cards[indexs[i]][1]);
                        allTips.Add(sortcards);
                    }
                }
                else if (cardtype == 5)
                {
                    // Triple with two: indexs holds keys above keyvalue with three or more cards,
                    // ascending. Bomb ranks were removed above, so the triple is never taken from
                    // a bomb.
                    List<int> indexs = FindSandai(cardsDic, keyvalue);
                    // A hand of fewer than five cards cannot build a five-card answer, so no
                    // same-type tip is added then.
                    if (allcards.Count >= 5)
                    {
                        for (int i = 0; i < indexs.Count; i++)
                        {

                            List<int> sortcards = new List<int>();
                            sortcards.Add(cards[indexs[i]][0]);
                            sortcards.Add(cards[indexs[i]][1]);
                            sortcards.Add(cards[indexs[i]][2]);
                            List<int> sdone = new List<int>();
                            List<int> sdtwo = new List<int>();
                            // sdone and sdtwo collect, in cardkeys' ascending order, the keys left
                            // with exactly one and exactly two cards. The triple's own key is in
                            // neither list.
                            foreach (var itemKey in cardkeys)
                            {
                                if (cardsDic[itemKey] == 1)
                                {
                                    sdone.Add(itemKey);
                                }
                            }
                            foreach (var itemKey in cardkeys)
                            {
                                if (cardsDic[itemKey] == 2)
                                {
                                    sdtwo.Add(itemKey);
                                }
                            }
                            // With exactly one single and at least one pair, the attachment
                            // depends on rank. The lowest pair is taken whole if it is below the
                            // single; otherwise one card of that pair is taken with the single.
                            // Example: single 9 and pairs 4 and J attach 4,4; single 3 and pair 6
                            // attach one 6 and the 3.
                            if (sdone.Count == 1 && sdtwo.Count > 0)
                            {
                                sdtwo.Sort();
                                if (sdtwo[0] < sdone[0])
                                {
                                    sortcards.Add(cards[sdtwo[0]][0]);
                                    sortcards.Add(cards[sdtwo[0]][1]);
                                }
                                else
                                {
                                    sortcards.Add(cards[sdtwo[0]][0]);
                                    sortcards.Add(cards[sdone[0]][0]);
                                }
                                // The count check compares against the size of the play being
                                // beaten. For the usual five-card upcards, the five cards built
                                // here pass.
                                if (sortcards.Count >= upcards.Count)
                                {
                                    allTips.Add(sortcards);
                                }
                            }
                            else
                            {
                                // Otherwise attachments come from the lowest singles, then from
                                // pairs, then from other triples, stopping at five cards, and each
                                // stage keeps what earlier stages added. Example: triple 7 with no
                                // singles and pairs 4 and 9 gets nothing from singles, then 4,4
                                // from the first pair. A triple whose attachments cannot reach
                                // five cards yields no tip.
                                foreach (var itemKey in cardkeys)
                                {
                                    if (cardsDic[itemKey] == 1)
                                    {
                                        if (cards.ContainsKey(itemKey))
                                        {
                                            if (itemKey != indexs[i])
                                            {
                                                for (int j = 0; j < cards[itemKey].Count; j++)
                                                {
                                                    sortcards.Add(cards[itemKey][j]);
                                                    if (sortcards.Count == 5)
                                                    {
                                                        break;
                                                    }
                                                }
                                                if (sortcards.Count == 5)
                                                {
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                }
                                if (sortcards.Count == 5)
                                {
                                    allTips.Add(sortcards);
                                }
                                else
                                {
                                    foreach (var itemKey in cardkeys)
                                    {
                                        if (cardsDic[itemKey] == 2)
                                        {
                                            if (cards.ContainsKey(itemKey))
                                            {
                                                if (itemKey != indexs[i])
                                                {
                                                    for (int j = 0; j < cards[itemKey].Count; j++)
                                                    {
                                                        sortcards.Add(cards[itemKey][j]);
                                                        if (sortcards.Count == 5)
                                                        {
                                                            break;
                                                        }
                                                    }
                                                    if (sortcards.Count == 5)
                                                    {
                                                        break;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    if (sortcards.Count == 5)
                                    {
                                        allTips.Add(sortcards);
                                    }
                                    else
                                    {
                                        foreach (var itemKey in cardkeys)
                                        {
                                            if (cardsDic[itemKey] == 3)
                                            {
                                                if (cards.ContainsKey(itemKey))
                                                {
                                                    // Skipping the triple's own key keeps its three
                                                    // cards from being added again as attachments.
                                                    if (itemKey != indexs[i])
                                                    {
                                                        for (int j = 0; j < cards[itemKey].Count; j++)
                                                        {
                                                            sortcards.Add(cards[itemKey][j]);
                                                            if (sortcards.Count == 5)
                                                            {
                                                                break;
                                                            }
                                                        }
                                                        if (sortcards.Count == 5)
                                                        {
                                                            break;
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                        if (sortcards.Count == 5)
                                        {
                                            allTips.Add(sortcards);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                else if (cardtype == 6)
                {
                    // Straights: FindShunzi returns start keys above keyvalue of upcards.Count
                    // consecutive keys, none above A, and one id per key is taken. Example:
                    // against 5-6-7-8-9 (keyvalue 5), hand keys 6..10 give start 6 and the tip
                    // 6-7-8-9-10.
                    List<int> indexs = FindShunzi(cardkeys, keyvalue, upcards.Count);
                    for (int i = 0; i < indexs.Count; i++)
                    {
                        List<int> sortCards = new List<int>();
                        for (int j = 0; j < upcards.Count; j++)
                        {
                            sortCards.Add(cards[indexs[i] + j][0]);
                        }
                        allTips.Add(sortCards);
                    }
                }
                else if (cardtype == 7)
                {
                    // Consecutive pairs: the run length is half the played cards. Runs built only
                    // from exact pairs come before runs that split a larger group.
                    List<int> indexs = FindLianDui(cardsDic, cardkeys, keyvalue, upcards.Count / 2);
                    for (int i = 0; i < indexs.Count; i++)
                    {
                        List<int> sortCards = new List<int>();
                        for (int j = 0; j < upcards.Count / 2; j++)
                        {
                            sortCards.Add(cards[indexs[i] + j][0]);
                            sortCards.Add(cards[indexs[i] + j][1]);
                        }
                        allTips.Add(sortCards);
                    }
                }
                else if (cardtype == 10)
                {
                    // A type 10 play carries five cards per triple, so the number of triples is
                    // upcards.Count / 5. For example, a 10-card plane gives 2.
                    feijiCount = upcards.Count / 5;
                    List<int> indexs = FindFeiji(cardsDic, cardkeys, keyvalue, feijiCount);

                    for (int i = 0; i < indexs.Count; i++)
                    {
                        List<int> sortCards = new List<int>();
                        // For each found start, the first three ids of each of the feijiCount
                        // consecutive keys from that start form the plane.
                        for (int j = 0; j < feijiCount; j++)
                        {
                            sortCards.Add(cards[indexs[i] + j][0]);
                            sortCards.Add(cards[indexs[i] + j][1]);
                            sortCards.Add(cards[indexs[i] + j][2]);
                        }
                        List<int> sdone = new List<int>();
                        List<int> sdtwo = new List<int>();
                        foreach (var itemKey in cardkeys)
                        {
                            if (cardsDic[itemKey] == 1)
                            {
                                sdone.Add(itemKey);
                            }
                        }
                        foreach (var itemKey in cardkeys)
                        {
                            if (cardsDic[itemKey] == 2)
                            {
                                sdtwo.Add(itemKey);
                            }
                        }
                        sdtwo.Sort();
                        sdone.Sort();
                        // The rank-based choice below applies only to a two-triple plane. It also
                        // needs fewer than four singles, at least one pair, and enough attachment
                        // cards, counting two per pair plus the singles, to reach four. Each case
                        // of sdone.Count then picks exactly four attachment cards.
                        if ((sdone.Count < 4 && sdtwo.Count > 0) && ((feijiCount == 2 && 2 * sdtwo.Count + sdone.Count >= 4)))
                        {
                            // No singles: the condition above guarantees at least two pairs, and
                            // the two lowest are taken. Example: pairs 4 and 8 give 4,4,8,8.
                            if (sdone.Count == 0)
                            {
                                sortCards.Add(cards[sdtwo[0]][0]);
                                sortCards.Add(cards[sdtwo[0]][1]);
                                sortCards.Add(cards[sdtwo[1]][0]);
                                sortCards.Add(cards[sdtwo[1]][1]);
                            }
                            // One single: the condition above guarantees at least two pairs. If
                            // the lowest pair is below the single, it is taken whole, followed by
                            // either the second pair (when that is also below the single) or the
                            // single plus one card of the second pair. If the single is lowest, it
                            // leads, followed by the first pair and one card of the second.
                            if (sdone.Count == 1)
                            {
                                if (sdtwo[0] < sdone[0])
                                {
                                    sortCards.Add(cards[sdtwo[0]][0]);
                                    sortCards.Add(cards[sdtwo[0]][1]);
                                    if (sdtwo[1] < sdone[0])
                                    {
                                        sortCards.Add(cards[sdtwo[1]][0]);
                                        sortCards.Add(cards[sdtwo[1]][1]);
                                    }
                                    else
                                    {
                                        sortCards.Add(cards[sdone[0]][0]);
                                        sortCards.Add(cards[sdtwo[1]][0]);
                                    }
                                }
                                else
                                {
                                    sortCards.Add(cards[sdone[0]][0]);
                                    sortCards.Add(cards[sdtwo[0]][0]);
                                    sortCards.Add(cards[sdtwo[0]][1]);
                                    sortCards.Add(cards[sdtwo[1]][0]);
                                }
                            }
                            // Two singles: the lowest pair whole plus both singles.
                            if (sdone.Count == 2)
                            {
                                sortCards.Add(cards[sdtwo[0]][0]);
                                sortCards.Add(cards[sdtwo[0]][1]);
                                sortCards.Add(cards[sdone[0]][0]);
                                sortCards.Add(cards[sdone[1]][0]);
                            }
                            // Three singles: the two lowest singles, then either the third single
                            // with one card of the lowest pair, when that single is below the
                            // pair, or the whole lowest pair.
                            if (sdone.Count == 3)
                            {
                                sortCards.Add(cards[sdone[0]][0]);
                                sortCards.Add(cards[sdone[1]][0]);

                                if (sdone[2] < sdtwo[0])
                                {
                                    sortCards.Add(cards[sdone[2]][0]);
                                    sortCards.Add(cards[sdtwo[0]][0]);
                                }
                                else
                                {
                                    sortCards.Add(cards[sdtwo[0]][0]);
                                    sortCards.Add(cards[sdtwo[0]][1]);
                                }
                            }
                            allTips.Add(sortCards);
                        }
                        else
                        {
                            // Otherwise attachments come from singles, then pairs, then triples
                            // outside the plane, until the tip is as long as upcards. Each stage
                            // keeps what earlier stages added, and a plane that cannot reach that
                            // length yields no tip.
                            foreach (var itemKey in cardkeys)
                            {
                                if (cardsDic[itemKey] == 1)
                                {
                                    if (cards.ContainsKey(itemKey))
                                    {
                                        if (itemKey != indexs[i] && itemKey != (indexs[i] + 1))
                                        {
                                            for (int j = 0; j < cards[itemKey].Count; j++)
                                            {
                                                sortCards.Add(cards[itemKey][j]);
                                                if (sortCards.Count >= upcards.Count)
                                                {
                                                    break;
                                                }
                                            }
                                        }
                                        if (sortCards.Count >= upcards.Count)
                                        {
                                            break;
                                        }
                                    }
                                }
                            }
                            if (sortCards.Count >= upcards.Count)
                            {
                                allTips.Add(sortCards);
                            }
                            else
                            {
                                foreach (var itemKey in cardkeys)
                                {
                                    if (cardsDic[itemKey] == 2)
                                    {
                                        if (cards.ContainsKey(itemKey))
                                        {
                                            if (itemKey != indexs[i] && itemKey != (indexs[i] + 1))
                                            {
                                                for (int j = 0; j < cards[itemKey].Count; j++)
                                                {
                                                    sortCards.Add(cards[itemKey][j]);
                                                    if (sortCards.Count >= upcards.Count)
                                                    {
                                                        break;
                                                    }
                                                }
                                            }
                                            if (sortCards.Count >= upcards.Count)
                                            {
                                                break;
                                            }
                                        }
                                    }
                                }
                                if (sortCards.Count >= upcards.Count)
                                {
                                    allTips.Add(sortCards);
                                }
                                else
                                {
                                    foreach (var itemKey in cardkeys)
                                    {
                                        if (cardsDic[itemKey] == 3)
                                        {
                                            if (cards.ContainsKey(itemKey))
                                            {
                                                // Triples used as attachments must lie outside
                                                // indexs[i] through indexs[i] + feijiCount - 1, so
                                                // the plane's own triples are never reused.
                                                if (itemKey < indexs[i] || itemKey >= indexs[i] + feijiCount)
                                                {
                                                    for (int j = 0; j < cards[itemKey].Count; j++)
                                                    {
                                                        sortCards.Add(cards[itemKey][j]);
                                                        if (sortCards.Count >= upcards.Count)
                                                        {
                                                            break;
                                                        }
                                                    }
                                                }
                                                if (sortCards.Count >= upcards.Count)
                                                {
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                    if (sortCards.Count >= upcards.Count)
                                    {
                                        allTips.Add(sortCards);
                                    }
                                }
                            }
                        }
                    }
                }
                // Bombs are appended after the same-type tips, in FindZhadan's weakest-first
                // order, so the cheapest answer is listed first and bombs come last.
                if (strc.Count > 0)
                {
                    for (int j = 0; j < strc.Count; j++)
                    {
                        allTips.Add(strc[j]);
                    }
                }
            }
            return allTips;
        }

        /// <summary>
        /// 错误牌型提示信息
        /// </summary>
        /// <param name="allcards"></param>
        /// <param name="isFirst"></param>
        /// <returns></returns>
        public static string ErrorCardsTipsMsg(List<int> allcards, bool isFirst)
        {
            // Chooses the message for a rejected selection. Only the first play of a round
            // (isFirst true) gets a specific reason; any other case gets the general one. The
            // checks run in order and the first hit wins: three or four cards containing a triple,
            // then a plane found among more than five cards, then a group of four among five to
            // eight cards.
            if (isFirst == false)
            {
                return "选择的牌型不符合规则";
            }
            string str = "选择的牌型不符合规则";
            Dictionary<int, List<int>> cards = new Dictionary<int, List<int>>();
            Dictionary<int, int> cardsDic = new Dictionary<int, int>();
            List<int> cardkeys = new List<int>();
            int key = 0;
            foreach (int card in allcards)
            {
                // Unlike the other grouping loops, ids above 51 are not kept as their own keys
                // here, so 52 and 53 fold by the same formula to keys 14 and 15.
                key = card % 13 + 1;
                if (key < 3)
                {
                    key += 13;
                }
                if (!cards.ContainsKey(key))
                {
                    cards.Add(key, new List<int>());
                    cardsDic.Add(key, 0);
                    cardkeys.Add(key);
                }
                cards[key].Add(card);
                cardsDic[key] += 1;
            }
            cardkeys.Sort();
            if (allcards.Count == 4 || allcards.Count == 3)
            {
                foreach (var item in cardsDic)
                {
                    if (item.Value == 3)
                    {
                        return "此牌型仅可在最后一手打出";
                    }
                }
            }
            if (allcards.Count > 5)
            {
                // Tries the longest plane the card count allows first, down to two triples, and
                // asks for two attachments per triple. Example: 3-3-3 4-4-4 5 is 7 cards, 7 / 3 =
                // 2, and FindFeiji finds a two-triple plane at key 3, so the message asks for 4
                // cards.
                for (int i = allcards.Count / 3; i > 1; i--)
                {
                    if (FindFeiji(cardsDic, cardkeys, 0, i).Count > 0)
                    {
                        return "飞机必须带" + (i * 2).ToString() + "张任意牌";
                    }
                }
            }
            if (allcards.Count > 4 && allcards.Count < 9)
            {
                foreach (var item in cardsDic)
                {
                    if (item.Value == 4)
                    {
                        return "炸弹不允许带牌";
                    }
                }
            }
            return str;
        }

        /// <summary>
        /// 出牌验证
        /// </summary>
        /// <param name="cards"></param>
        /// <param name="upcards"></param>
        /// <param name="allcards"></param>
        /// <returns></returns>
        public static bool CanSend(List<int> cards, List<int> upcards, List<int> allcards)
        {
            // Decides whether cards may be played. On an empty table any recognised type is
            // allowed, except that types 3, 4, 8 and 9 must use the whole remaining hand.
            // Otherwise the play must match the table's type with a higher key, or be a bomb
            // against a non-bomb, or be a stronger bomb. allcards is read only for its size.
            int newKeys = 0;
            int newFeiji = 0;
            int cardType = GetCardType(cards, out newKeys, out newFeiji);
            if (upcards == null || upcards.Count == 0)
            {
                if (cardType > 0)
                {
                    //只剩三张的时候只能单打，三带一等情况
                    if (cardType == 3 && cards.Count != allcards.Count)
                    {
                        return false;
                    }
                    if (cardType == 4 && cards.Count != allcards.Count)
                    {
                        return false;
                    }
                    if (cardType == 8 && cards.Count != allcards.Count)
                    {
                        return false;
                    }
                    if (cardType == 9 && cards.Count != allcards.Count)
                    {
                        return false;
                    }
                    return true;
                }
            }

            // An unrecognised selection (type 0) on an empty table list does not return here. It
            // continues with upType 0, matches no branch below, and ends at false.
            if (upcards == null)
                return false;

            int upKeys = 0;
            int feijickeys = 0;
            int upType = GetCardType(upcards, out upKeys, out feijickeys);

            if (upType != 13 && cardType == 13)//不是炸  则炸弹可直接出牌
            {
                return true;
            }
            if (upType == 1)
            {
                if (cardType == 1 && newKeys > upKeys)
                {
                    return true;
                }
            }
            else if (upType == 2)
            {
                if (cardType == 2 && newKeys > upKeys)
                {
                    return true;
                }
            }
            else if (upType == 5)
            {
                // A triple-with-two on the table can only be answered by exactly five cards.
                if (cards.Count != 5)
                {
                    return false;
                }
                if (cardType == 5 && newKeys > upKeys)
                {
                    return true;
                }
            }
            else if (upType == 6)
            {
                // Straights must match the table's length exactly; a longer straight of the same
                // type is refused.
                if (cardType == 6 && cards.Count != upcards.Count)
                {
                    return false;
                }
                if (cardType == 6 && newKeys > upKeys)
                {
                    return true;
                }
            }
            else if (upType == 7)
            {
                // Consecutive pairs must also have the same number of cards as the table.
                if (cards.Count != upcards.Count)
                {
                    return false;
                }
                if (cardType == 7 && newKeys > upKeys)
                {
                    return true;
                }
            }
            else if (upType == 10)//当前飞机
            {
                // The table plane's triple count is recomputed at five cards per triple, and the
                // answer must also match the table's card count exactly.
                newFeiji = upcards.Count / 5;
                if (cardType == 10 && newFeiji >= feijickeys && newKeys > upKeys)
                {
                    if (cards.Count == upcards.Count)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
            }
            else if (upType >= 13 && cardType >= 13)
            {
                // Bomb against bomb. GetBombType ranks them as 1 four, 2 two jokers, 3 five, 5
                // six, 6 seven, 7 three jokers, 10 eight and 11 four jokers of a kind.
                int newBombValue = 0;
                int newBottType = GetBombType(cards, out newBombValue);
                int upvalue = 0;
                int bombType = GetBombType(upcards, out upvalue);

                // Writes the table bomb's type to the Unity console; the result does not depend on
                // it.
                Debug.Log("<color=#3E3D9A>CanSend bombTyp:</color>" + bombType);
                // Seven of a kind (6) is raised to 8 so it outranks three jokers (7) while staying
                // below eight of a kind (10). Example: seven 5s against three jokers compare 8 > 7
                // and may be played.
                if (newBottType == 6)
                {
                    newBottType += 2;
                }
                if (bombType == 6)
                {
                    bombType += 2;
                }
                if (newBottType > bombType)
                {
                    return true;
                }
                // Two joker pairs cannot beat each other, whatever their keys.
                if (newBottType == 2 && bombType == 2)
                {
                    return false;
                }
                // Same bomb type: only a strictly higher key wins, for example five Ks (13) over
                // five 9s (9). A tie is rejected.
                if (newBottType == bombType)
                {
                    if (newBombValue > upvalue)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// 得到牌型
        /// 1   单牌
        /// 2   对子
        /// 3   三张
        /// 4   三带一
        /// 5   三带二
        /// 6   顺子
        /// 7   连对
        /// 8   飞机
        /// 9   飞机带2单牌
        /// 10  飞机带2对子
        /// 13 炸弹
        /// </summary>
        /// <param name="cards"></param>
        public static int GetCardType(List<int> cards, out int keyvalue, out int feijicount)
        {
            // Groups the ids by rank key the same way as the other entry points, then defers to
            // the private overload. keyvalue receives the key that same-type plays are compared
            // by.
            feijicount = 0;
            keyvalue = 0;
            Dictionary<int, List<int>> cardsDic = new Dictionary<int, List<int>>();
            Dictionary<int, int> cardsCountDic = new Dictionary<int, int>();
            List<int> cardkeys = new List<int>();
            int key = 0;

            foreach (int card in cards)
            {
                //转牌值 2 == 15 A == 14
                if (card > 51)
                {
                    key = card;
                }
                else
                {
                    key = card % 13 + 1;
                    if (key < 3)
                    {
                        key += 13;
                    }
                }
                if (!cardsDic.ContainsKey(key))
                {
                    cardsDic.Add(key, new List<int>());
                    cardsCountDic.Add(key, 0);
                    cardkeys.Add(key);
                }
                cardsDic[key].Add(card);
                cardsCountDic[key] += 1;
            }
            cardkeys.Sort();
            return GetCardType(cardsCountDic, cardkeys, cards, out keyvalue, out feijicount);
        }

        /// <summary>
        /// 寻找单牌
        /// </summary>
        /// <param name="cardsStat"></param>
        /// <param name="cardvalue"></param>
        /// <returns></returns>
        private static List<int> FindDan(Dictionary<int, int> cardsStat, int cardvalue)
        {
            // Returns keys above cardvalue that can supply a single: keys holding exactly one card
            // first, then keys holding more, each part ascending. Jokers are included, since 52
            // and 53 exceed any rank key. Example: counts {4:1, 7:2, 9:1} with cardvalue 5 give
            // [9, 7].
            List<int> cardkeys = new List<int>();
            List<int> cardkdui = new List<int>();
            foreach (KeyValuePair<int, int> kv in cardsStat)
            {
                if (kv.Key > cardvalue)
                {
                    if (kv.Value == 1)
                    {
                        cardkeys.Add(kv.Key);
                    }
                    else if (kv.Value > 1)
                    {
                        cardkdui.Add(kv.Key);
                    }
                }
            }
            cardkeys.Sort();
            cardkdui.Sort();
            cardkeys.AddRange(cardkdui);
            return cardkeys;
        }

        /// <summary>
        /// 寻找对子
        /// </summary>
        /// <param name="cardsStat"></param>
        /// <param name="cardvalue"></param>
        /// <returns></returns>
        private static List<int> FindDui(Dictionary<int, int> cardsStat, int cardvalue)
        {
            // Works like FindDan for pairs: keys above cardvalue with exactly two cards first,
            // then keys with more, both ascending. Keys 52 and 53 are left out.
            List<int> cardkeys = new List<int>();
            List<int> cardkdui = new List<int>();
            foreach (KeyValuePair<int, int> kv in cardsStat)
            {
                if (kv.Key < 52 && kv.Key > cardvalue)
                {
                    if (kv.Value == 2)
                    {
                        cardkeys.Add(kv.Key);
                    }
                    else if (kv.Value > 2)
                    {
                        cardkdui.Add(kv.Key);
                    }
                }
            }
            cardkeys.Sort();
            cardkdui.Sort();
            cardkeys.AddRange(cardkdui);
            return cardkeys;
        }

        /// <summary>
        /// 寻找连对
        /// </summary>
        /// <param name="cardsStat"></param>
        /// <param name="cardkeys"></param>
        /// <param name="cardvalue"></param>
        /// <param name="count"></param>
        /// <returns></returns>
        private static List<int> FindLianDui(Dictionary<int, int> cardsStat, List<int> cardkeys, int cardvalue, int count)
        {
            // Returns start keys of runs of count consecutive keys above cardvalue in which each
            // key holds at least two cards and the run ends below 15. Runs where every key has
            // exactly two cards are listed first, then runs that would split a larger group, each
            // part ascending.
            List<int> findCardKey = new List<int>();
            // Example: a table run Q-K-A has cardvalue 12 and count 3, so 12 + 2 = 14. A higher
            // run would have to end at key 15, which the loops below exclude, so the empty list is
            // returned early.
            if (cardvalue + count - 1 >= 14) //超出A范围 直接返回
            {
                return findCardKey;
            }
            for (int i = 0; i < cardkeys.Count; i++)
            {
                if (cardkeys[i] > cardvalue)
                {
                    if (i + count - 1 < cardkeys.Count)
                    {
                        // cardkeys is sorted and distinct, so the key count - 1 positions ahead
                        // equals cardkeys[i] + count - 1 only when every key in between is
                        // present.
                        if (cardkeys[i + count - 1] == cardkeys[i] + count - 1)
                        {
                            if (cardkeys[i + count - 1] >= 15)//超出2 范围
                            {
                                continue;
                            }
                            bool isStreak = true;
                            for (int j = i; j < i + count; j++)
                            {
                                if (cardsStat[cardkeys[j]] < 2 || cardsStat[cardkeys[j]] > 2)
                                {
                                    isStreak = false;
                                    break;
                                }
                            }
                            if (isStreak)
                            {
                                findCardKey.Add(cardkeys[i]);
                            }
                        }
                    }
                }
            }
            // The second pass repeats the search, accepting keys with two or more cards, and keeps
            // only starts the first pass did not already list.
            List<int> cardKeySth = new List<int>();
            for (int i = 0; i < cardkeys.Count; i++)
            {
                if (cardkeys[i] > cardvalue)
                {
                    if (i + count - 1 < cardkeys.Count)
                    {
                        if (cardkeys[i + count - 1] == cardkeys[i] + count - 1)
                        {
                            if (cardkeys[i + count - 1] >= 15)//超出2 范围
                            {
                                continue;
                            }
                            bool isStreak = true;
                            for (int j = i; j < i + count; j++)
                            {
                                if (cardsStat[cardkeys[j]] < 2)
                                {
                                    isStreak = false;
                                    break;
                                }
                            }
                            if (isStreak)
                            {
                                if (findCardKey.Contains(cardkeys[i]) == false)//如果找到非炸弹牌 继续找炸弹
                                {
                                    cardKeySth.Add(cardkeys[i]);
                                }
                            }
                        }
                    }
                }
            }
            cardKeySth.Sort();
            findCardKey.Sort();
            findCardKey.AddRange(cardKeySth);
            return findCardKey;
        }

        /// <summary>
        /// 寻找三带几情况
        /// </summary>
        /// <param name="cardsStat"></param>
        /// <param name="cardvalue"></param>
        /// <returns></returns>
        private static List<int> FindSandai(Dictionary<int, int> cardsStat, int cardvalue)
        {
            // Returns, ascending, every key above cardvalue holding three or more cards, which
            // includes groups of four or more.
            List<int> cardkeys = new List<int>();
            foreach (KeyValuePair<int, int> kv in cardsStat)
            {
                if (kv.Value >= 3)
                {
                    if (kv.Key > cardvalue)
                    {
                        cardkeys.Add(kv.Key);
                    }
                }
            }
            cardkeys.Sort();
            return cardkeys;
        }

        /// <summary>
        /// 寻找飞机
        /// </summary>
        /// <param name="cardsStat"></param>
        /// <param name="cardkeys"></param>
        /// <param name="cardvalue"></param>
        /// <param name="count"></param>
        /// <returns></returns>
        private static List<int> FindFeiji(Dictionary<int, int> cardsStat, List<int> cardkeys, int cardvalue, int count)
        {
            // Returns start keys of runs of count consecutive keys above cardvalue in which each
            // key holds three or more cards, skipping runs that reach key 15; the results are
            // ascending. Example: counts {5:3, 6:3, 7:1, 9:3} with count 2 give [5], since 6-7
            // fails on the single 7 and 7-9 is not consecutive.
            List<int> feijiIndexs = new List<int>();
            // When cardvalue + count - 1 reaches 14, the run to beat already ends at A. Any higher
            // run would need key 15, which the loop excludes, so nothing is searched.
            if (cardvalue + count - 1 >= 14)
            {
                return feijiIndexs;
            }
            for (int i = 0; i < cardkeys.Count; i++)
            {
                if (cardkeys[i] > cardvalue)
                {
                    if (i + count - 1 < cardkeys.Count)
                    {
                        if (cardkeys[i + count - 1] == cardkeys[i] + count - 1)
                        {
                            if (cardkeys[i + count - 1] >= 15)
                            {
                                continue;
                            }
                            bool isStreak = true;
                            for (int j = i; j < i + count; j++)
                            {
                                if (cardsStat[cardkeys[j]] < 3)
                                {
                                    isStreak = false;
                                    break;
                                }
                            }
                            if (cardvalue != 0)
                            {
                                if (isStreak && cardkeys[i] > 2)
                                {
                                    feijiIndexs.Add(cardkeys[i]);
                                }
                            }
                            else 
                            {
                                if (isStreak)
                                {
                                    feijiIndexs.Add(cardkeys[i]);
                                }
                            }
                        }
                    }
                }
            }
            feijiIndexs.Sort();
            return feijiIndexs;
        }

        /// <summary>
        /// 寻找顺子
        /// </summary>
        /// <param name="cardkeys"></param>
        /// <param name="cardvalue"></param>
        /// <param name="count"></param>
        /// <returns></returns>
        private static List<int> FindShunzi(List<int> cardkeys, int cardvalue, int count)
        {
            // Returns start keys above cardvalue of runs of count consecutive distinct keys ending
            // at A (14) or lower. It only checks that the keys are present, not how many cards
            // each holds. Called with cardvalue 0 to find any straight, and with the table's key
            // to find beating ones.
            List<int> shunziIndexs = new List<int>();
            if (cardvalue + count - 1 >= 14)
            {
                return shunziIndexs;
            }
            for (int i = 0; i < cardkeys.Count; i++)
            {
                if (cardkeys[i] > cardvalue)
                {
                    if (i + count - 1 < cardkeys.Count)
                    {
                        if (cardkeys[i + count - 1] == cardkeys[i] + count - 1)
                        {
                            if (cardkeys[i] + count - 1 <= 14)
                            {
                                shunziIndexs.Add(cardkeys[i]);
                            }
                        }
                    }
                }
            }
            shunziIndexs.Sort();
            return shunziIndexs;
        }

        /// <summary>
        /// 查找炸弹
        /// </summary>
        /// <param name="cardsStat"></param>
        /// <param name="cardvalue"></param>
        /// <returns></returns>
        private static List<int> FindZhadan(Dictionary<int, int> cardsStat, int cardvalue, int upBombType = 0)
        {
            // Returns the bomb keys in a hand that beat a bomb of type upBombType with key
            // cardvalue; type 0 means there is no bomb to beat, so all qualify. A group of size n
            // beats a lower bomb type outright and an equal type only with a higher key. The
            // size-to-type pairs follow GetBombType: 4→1, 5→3, 6→5, 7→6, 8→10. The joker bomb is
            // marked by 52.
            List<int> zhadanKys = new List<int>();
            int xwCount = 0;
            int dwCount = 0;
            if (cardsStat.ContainsKey(CARDKEYXW))
            {
                xwCount = cardsStat[CARDKEYXW];
            }
            if (cardsStat.ContainsKey(CARDKEYDW))
            {
                dwCount = cardsStat[CARDKEYDW];
            }
            foreach (KeyValuePair<int, int> kv in cardsStat)
            {
                if (kv.Value >= 4)
                {
                    if (kv.Value == 4)
                    {
                        if (upBombType < 1)
                        {
                            zhadanKys.Add(kv.Key);
                        }
                        if (upBombType == 1 && kv.Key > cardvalue)
                        {
                            zhadanKys.Add(kv.Key);
                        }
                    }
                    else if (kv.Value == 5)
                    {
                        if (upBombType < 3)
                        {
                            zhadanKys.Add(kv.Key);
                        }
                        if (upBombType == 3 && kv.Key > cardvalue)
                        {
                            zhadanKys.Add(kv.Key);
                        }
                    }
                    else if (kv.Value == 6)
                    {
                        if (upBombType < 5)
                        {
                            zhadanKys.Add(kv.Key);
                        }
                        if (upBombType == 5 && kv.Key > cardvalue)
                        {
                            zhadanKys.Add(kv.Key);
                        }
                    }
                    else if (kv.Value == 7)
                    {
                        // Seven of a kind also beats three jokers (type 7). This matches CanSend,
                        // which raises type 6 above 7.
                        if (upBombType <= 5 || upBombType == 7)
                        {
                            zhadanKys.Add(kv.Key);
                        }
                        if (upBombType == 6 && kv.Key > cardvalue)
                        {
                            zhadanKys.Add(kv.Key);
                        }
                    }
                    else if (kv.Value == 8)
                    {
                        // Eight of a kind beats anything below type 10, including three jokers but
                        // not four jokers (11).
                        if (upBombType < 10)
                        {
                            zhadanKys.Add(kv.Key);
                        }
                        if (upBombType == 10 && kv.Key > cardvalue)
                        {
                            zhadanKys.Add(kv.Key);
                        }
                    }
                }
            }
            // Sorting by group size first puts weaker bombs ahead, and equal sizes are ordered by
            // key. Example: four 9s and five 4s sort as [9, 4].
            zhadanKys.Sort((a, b) =>
            {
                if (cardsStat[a] != cardsStat[b])
                {
                    return cardsStat[a] - cardsStat[b];
                }
                return a - b;
            });
            // keepInsert places card before the first bomb whose group size is at least zhaCount,
            // or at the end if there is none, so the joker bomb lands after every weaker group.
            // Example: [9 (four), 4 (five)] with two jokers becomes [9, 52, 4].
            void keepInsert(int zhaCount, int card)
            {
                int index = -1;
                for (var i = 0; i < zhadanKys.Count; ++i)
                {
                    if (cardsStat[zhadanKys[i]] >= zhaCount)
                    {
                        index = i;
                        break;
                    }
                }
                if (index < 0)
                {
                    zhadanKys.Add(card);
                }
                else
                {
                    zhadanKys.Insert(index, card);
                }
            }
            // Two jokers (type 2) beat only a four, so they are offered when the table bomb is a
            // four or there is none, and they rank just below five of a kind.
            if (xwCount + dwCount == 2 && upBombType <= 1)
            {
                keepInsert(5, 52);
            }
            // Three jokers (type 7) beat bomb types up to six of a kind (5) and are placed before
            // any seven of a kind.
            if (xwCount + dwCount == 3 && upBombType <= 5)
            {
                keepInsert(7, 52);
            }
            // Four jokers are appended after every rank bomb, without a check against upBombType.
            if (xwCount + dwCount == 4)
            {
                zhadanKys.Add(52);
            }
            return zhadanKys;
        }

        /// <summary>
        /// 得到牌型
        /// 1   单牌
        /// 2   对子
        /// 3   三张
        /// 4   三带一
        /// 5   三带二
        /// 6   顺子
        /// 7   连对
        /// 8   飞机       不带牌
        /// 9   飞机       带1或2单张
        /// 10  飞机       带1或2对
        /// 13  炸弹
        /// </summary>
        private static int GetCardType(Dictionary<int, int> cardsStat, List<int> cardkeys, List<int> cards, out int keyvalue, out int feijicount)
        {
            // Classifies grouped cards. The checks run in a fixed order and the first one that
            // accepts decides. Single-key plays give 1, 2, 3 or 13. Two-key plays are tested for
            // triple-with-one, triple-with-two and the joker bombs. Any play with two or more keys
            // is then tried as a straight, consecutive pairs, triple with two singles, and the
            // plane shapes. keyvalue is whatever the accepting check wrote, and 0 is returned when
            // nothing matches. Example: 3-3-4-4 fails the triple tests and reaches IsLiandui,
            // returning 7 with keyvalue 3.
            keyvalue = 0;
            feijicount = 0;
            if (cardsStat == null || cardsStat.Count == 0)
            {
                return 0;
            }
            if (cardsStat.Count == 1)
            {
                foreach (KeyValuePair<int, int> kv in cardsStat)
                {
                    if (kv.Value == 1)
                    {
                        keyvalue = kv.Key;
                        return 1;
                    }
                    if (kv.Value == 2)
                    {
                        keyvalue = kv.Key;
                        // Two cards of the same joker id form a bomb rather than a pair.
                        if (kv.Key == CARDKEYXW || kv.Key == CARDKEYDW)  //王炸
                        {
                            return 13;
                        }
                        return 2;
                    }
                    // A group of three is type 3 only when it is the whole play.
                    if (kv.Value == 3 && cards.Count == 3)
                    {
                        keyvalue = kv.Key;
                        return 3;
                    }
                    if (kv.Value >= 4)
                    {
                        keyvalue = kv.Key;
                        return 13;
                    }
                }
            }
            else if (cardkeys.Count == 2)//三带一 127,127,127,145  三带二127,127,127,145,146
            {
                if (cards.Count == 4 && IsSandai1(cardsStat, cardkeys, out keyvalue))
                {
                    return 4;
                }
                if (cards.Count == 5 && IsSandaiDui(cardsStat, cardkeys, out keyvalue))
                {
                    return 5;
                }
                //王炸
                if (cards.Count == 2 && cards.IndexOf(CARDKEYDW) != -1 && cards.IndexOf(CARDKEYXW) != -1)
                {
                    return 13;
                }
                // With two keys that include both joker ids, every card is a joker, so three or
                // four such cards are also a bomb.
                if (cards.Count >= 3 && cards.IndexOf(CARDKEYDW) != -1 && cards.IndexOf(CARDKEYXW) != -1)
                {
                    return 13;
                }
            }
            //顺子 飞机连队
            if (cardkeys.Count >= 2)
            {
                if (cardkeys.Count >= 5 && IsShunzi(cardsStat, cardkeys, out keyvalue))
                {
                    return 6;
                }
                // IsLiandui needs every key to hold exactly two cards. That makes plays such as
                // 3-3-4-4, which reach here with two keys, consecutive pairs.
                if (cardkeys.Count >= 2 && IsLiandui(cardsStat, cardkeys, out keyvalue))
                {
                    return 7;
                }
                //三带二
                if (cards.Count == 5 && IsSandai2(cardsStat, cardkeys, out keyvalue))
                {
                    return 5;
                }
                //飞机不带牌
                if (cards.Count % 3 == 0 && cardkeys.Count >= 2)
                {
                    // IsFeiji0 requires consecutive keys each holding exactly three cards, which
                    // is why the size must be a multiple of three.
                    if (IsFeiji0(cardsStat, cardkeys, out keyvalue))
                    {
                        return 8;
                    }
                }
                //飞机带不匹配的2(4)张牌
                if (cards.Count % 4 == 0 && IsFeiji2Dan(cardsStat, cardkeys, out keyvalue))
                {
                    return 9;
                }
                //两个以上飞机带两对
                if (cards.Count % 5 == 0 && cardkeys.Count >= 3 && IsFeiji4Dan(cardsStat, cardkeys, out keyvalue))
                {
                    return 10;
                }
                //一个以上飞机带两对
                if (cards.Count % 5 == 0 && IsFeiji4Dan(cardsStat, cardkeys, out keyvalue))
                {
                    return 10;
                }
                //220002 222345  无带牌飞机
                if (cardkeys.Count >= 2 && IsFeijiX(cardsStat, cardkeys, out keyvalue))
                {
                    return 8;
                }
            }
            return 0;
        }

        /// <summary>
        /// 是4带2(不同数) 中间飞机
        /// </summary>
        /// <param name="cardsStat"></param>
        /// <param name="cardkeys"></param>
        /// <param name="keyvalue"></param>
        /// <returns></returns>
        private static bool IsFeiji4Dan(Dictionary<int, int> cardsStat, List<int> cardkeys, out int keyvalue)
        {
            // Takes the total card count and asks FindFeiji for runs of total / 5 consecutive
            // triples. It accepts when at least one run exists and the found start keys are
            // themselves consecutive; keyvalue is the highest start. Example: 5-5-5 6-6-6 7-7 8-8
            // totals 10, a run of 2 starts only at 5, so keyvalue is 5.
            keyvalue = 0;
            if (cardkeys.Count < 2)
            {
                return false;
            }
            int count = 0;
            foreach (int value in cardsStat.Values)
            {
                count += value;
            }
            // A total is rejected here only when it is both odd and below 10; an even or larger
            // total goes on to the run search.
            if (count % 2 != 0 && count < 10)
            {
                return false;
            }
            List<int> fliterkeys = FindFeiji(cardsStat, cardkeys, 0, count / 5);
            if (fliterkeys.Count == 0 || fliterkeys.Max() > 14)
            {
                return false;
            }
            if (fliterkeys.Max() - fliterkeys.Min() + 1 == fliterkeys.Count)
            {
                for (int i = 0; i < fliterkeys.Count; i++)
                {
                    if (cardsStat[fliterkeys[i]] < 3)
                    {
                        return false;
                    }
                }
                if (keyvalue == 0)
                {
                    keyvalue = fliterkeys.Max();
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// 是4带2(同数) 中间飞机
        /// </summary>
        /// <param name="cardsStat"></param>
        /// <param name="cardkeys"></param>
        /// <param name="keyvalue"></param>
        /// <returns></returns>
        private static bool IsFeiji2Dan(Dictionary<int, int> cardsStat, List<int> cardkeys, out int keyvalue)
        {
            // Works like IsFeiji4Dan with runs of total / 4 triples. Example: 5-5-5 6-6-6 7 9
            // totals 8, FindFeiji with length 2 returns [5], and keyvalue is 5.
            keyvalue = 0;
            if (cardkeys.Count < 2)
            {
                return false;
            }
            int count = 0;
            foreach (int value in cardsStat.Values)
            {
                count += value;
            }
            // Rejects only a total that is both odd and below 8.
            if (count % 2 != 0 && count < 8)
            {
                return false;
            }
            List<int> fliterkeys = FindFeiji(cardsStat, cardkeys, 0, count / 4);
            if (fliterkeys.Count == 0 || fliterkeys.Max() > 14)
            {
                return false;
            }
            if (fliterkeys.Max() - fliterkeys.Min() + 1 == fliterkeys.Count)
            {
                for (int i = 0; i < fliterkeys.Count; i++)
                {
                    if (cardsStat[fliterkeys[i]] < 3)
                    {
                        return false;
                    }
                }
                if (keyvalue == 0)
                {
                    keyvalue = fliterkeys.Max();
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// 不带牌的飞机
        /// </summary>
        /// <param name="cardsStat"></param>
        /// <param name="cardkeys"></param>
        /// <param name="keyvalue"></param>
        /// <returns></returns>
        private static bool IsFeiji0(Dictionary<int, int> cardsStat, List<int> cardkeys, out int keyvalue)
        {
            // Accepts only when the keys are consecutive, none is a 2 or a joker, and each holds
            // exactly three cards, which is a plane with nothing attached. keyvalue is the lowest
            // key. Example: 8-8-8 9-9-9 gives 8.
            keyvalue = 0;
            if (cardkeys.Count < 2)
            {
                return false;
            }
            foreach (int card in cardkeys)
            {
                if (card == 15)
                {
                    return false;
                }
            }
            List<int> temp = null;
            if (temp == null)
            {
                temp = cardkeys;
            }
            if (temp.Max() > 14)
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
        /// 22222233 连牌
        /// </summary>
        /// <param name="cardsStat"></param>
        /// <param name="cardkeys"></param>
        /// <param name="keyvalue"></param>
        /// <returns></returns>
        private static bool IsFeijiX(Dictionary<int, int> cardsStat, List<int> cardkeys, out int keyvalue)
        {
            // Searches plane lengths from two up to total / 3. It stops at the first length where
            // FindFeiji finds a run and the total is at most five cards per triple; if none stops
            // the loop, the last length tried is used. It returns true when the found start keys
            // are consecutive and leaves keyvalue at 0. Example: 3-3-3 4-4-4 5 totals 7, length 2
            // finds start 3, and 7 ≤ 10 accepts it.
            keyvalue = 0;
            if (cardkeys.Count < 2)
            {
                return false;
            }
            int count = 0;
            foreach (int value in cardsStat.Values)
            {
                count += value;
            }
            if (count < 6)
            {
                return false;
            }
            List<int> filterkey = new List<int>();
            int loseCount = 0;
            for (int i = 2; i <= count / 3; i++)
            {
                loseCount = i;
                filterkey = FindFeiji(cardsStat, cardkeys, 0, i);
                if (filterkey.Count > 0 && filterkey.Max() <= 14 && count <= 5 * loseCount)
                {
                    break;
                }
            }
            if (filterkey.Count == 0)
            {
                return false;
            }
            if (filterkey.Max() - filterkey.Min() + 1 == filterkey.Count)
            {
                for (int i = 0; i < filterkey.Count; i++)
                {
                    if (cardsStat[filterkey[i]] < 3)
                    {
                        return false;
                    }
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// 是连队
        /// </summary>
        /// <param name="cardsStat"></param>
        /// <param name="cardkeys"></param>
        /// <param name="keyvalue"></param>
        /// <returns></returns>
        private static bool IsLiandui(Dictionary<int, int> cardsStat, List<int> cardkeys, out int keyvalue)
        {
            // All keys must be consecutive, at most A, and each hold exactly two cards; keyvalue
            // is the lowest key. Two keys are enough, so 3-3-4-4 qualifies.
            keyvalue = 0;
            if (cardkeys.Count < 2)
            {
                return false;
            }
            List<int> temp = null;
            if (temp == null)
            {
                temp = cardkeys;
            }
            if (temp.Max() > 14)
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
        /// With exactly two keys, returns true when some key holds three or more cards, and
        /// keyvalue is that key. The caller supplies the four-card condition.
        /// </summary>
        private static bool IsSandai1(Dictionary<int, int> cardsStat, List<int> cardkeys, out int keyvalue)
        {
            keyvalue = 0;
            if (cardkeys.Count == 2)
            {
                foreach (KeyValuePair<int, int> kv in cardsStat)
                {
                    if (kv.Value >= 3)
                    {
                        keyvalue = kv.Key;
                    }
                }
                if (keyvalue > 0)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Same test as IsSandai1, called for five-card plays. Any group of three or more
        /// qualifies, so a 4+1 play also returns true, with the larger group's key.
        /// </summary>
        private static bool IsSandaiDui(Dictionary<int, int> cardsStat, List<int> cardkeys, out int keyvalue)
        {
            keyvalue = 0;
            if (cardkeys.Count == 2)
            {
                foreach (KeyValuePair<int, int> kv in cardsStat)
                {
                    if (kv.Value >= 3)
                    {
                        keyvalue = kv.Key;
                    }
                }
                if (keyvalue > 0)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Three keys, one of them holding three or more cards. For five cards this is a triple
        /// plus two different single cards, and keyvalue is the triple's key.
        /// </summary>
        private static bool IsSandai2(Dictionary<int, int> cardsStat, List<int> cardkeys, out int keyvalue)
        {
            keyvalue = 0;
            if (cardkeys.Count == 3)
            {
                foreach (KeyValuePair<int, int> kv in cardsStat)
                {
                    if (kv.Value >= 3)
                    {
                        keyvalue = kv.Key;
                    }
                }
                if (keyvalue > 0)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Looks for a plane for SortSandai. It collects keys with three or more cards, needs at
        /// least two, and sums all card counts. If those keys are consecutive and the total fits
        /// zero, one or two attachments per triple, the whole set is the plane. Otherwise, for
        /// totals divisible by five, it takes the highest run of total / 5 consecutive triples.
        /// keyvalue is the plane's lowest key and cardcount its number of triples.
        /// </summary>
        private static bool IsFeiji(Dictionary<int, int> cardsStat, List<int> cardkeys, out int keyvalue, out int cardcount)
        {
            keyvalue = 0;
            cardcount = 0;
            List<int> sanzhang = new List<int>();
            foreach (KeyValuePair<int, int> kv in cardsStat)
            {
                if (kv.Value >= 3)
                {
                    sanzhang.Add(kv.Key);
                }
            }
            sanzhang.Sort();
            if (sanzhang.Count < 2)
            {
                return false;
            }
            int count = 0;
            foreach (int value in cardsStat.Values)
            {
                count += value;
            }
            if (sanzhang.Max() - sanzhang.Min() + 1 == sanzhang.Count)
            {
                // Totals of 3, 4 or 5 times the number of triples mean zero, one or two attached
                // cards per triple. Example: 3-3-3 4-4-4 with two singles totals 8 = 2 × 4, giving
                // keyvalue 3 and cardcount 2.
                if ((sanzhang.Count * 3 == count) || (sanzhang.Count * 4 == count) || (sanzhang.Count * 5 == count))
                {
                    cardcount = sanzhang.Count;
                    keyvalue = sanzhang.Max() - cardcount + 1;
                    return true;
                }
            }
            // Example: triples 5, 6 and 9 plus one extra card total 10. The keys 5..9 are not all
            // present, so this path runs with feiji = 2. At i = 2 it compares sanzhang[1] = 6 with
            // 9 - 1 = 8 and fails; at i = 1 it compares sanzhang[0] = 5 with 6 - 1 and matches,
            // giving keyvalue 5 and cardcount 2.
            if (count % 5 != 0)
            {
                return false;
            }
            int feiji = count / 5;
            // Scanning from the highest triple down returns the highest qualifying run. The loop
            // bound i >= feiji - 1 keeps the index i - feiji + 1 at zero or above.
            for (int i = sanzhang.Count - 1; i >= feiji - 1 && i >= 0; i--)
            {
                if (sanzhang[i - feiji + 1] == sanzhang[i] - feiji + 1)
                {
                    keyvalue = sanzhang[i] - feiji + 1;
                    cardcount = feiji;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Accepts five or more distinct keys, each with one card, forming a run. A may close a run
        /// at the top, and 2 may only appear at the low end as in A-2-3-4-5 or 2-3-4-5-6. keyvalue
        /// orders straights: 1 for a run with both A and 2, 2 for a run with 2 but no A, otherwise
        /// the lowest key. Example: 10-J-Q-K-A gets 10.
        /// </summary>
        private static bool IsShunzi(Dictionary<int, int> cardsStat, List<int> cardkeys, out int keyvalue)
        {
            keyvalue = 0;
            if (cardkeys.Count < 5)
            {
                return false;
            }
            List<int> temp = null;
            // With both A and 2, each must be single and the other keys must start at 3 and number
            // at least three. J-Q-K-A-2 therefore fails, because its other keys start at 11.
            if (cardkeys.Contains(15) && cardkeys.Contains(14))
            {
                if (cardsStat[15] != 1 || cardsStat[14] != 1)
                {
                    return false;
                }
                temp = new List<int>();
                for (int i = 0; i < cardkeys.Count; i++)
                {
                    if (cardkeys[i] < 14)
                    {
                        temp.Add(cardkeys[i]);
                    }
                }
                if (temp.Count < 3 || temp.Min() != 3 || cardkeys.Max() > 15)
                {
                    return false;
                }
                keyvalue = 1;
            }
            else if (cardkeys.Contains(15))
            {
                // With a 2 but no A, the 2 must be single and the other keys must start at 3, as
                // in 2-3-4-5-6.
                temp = new List<int>();
                for (int i = 0; i < cardkeys.Count; i++)
                {
                    if (cardkeys[i] < 14)
                    {
                        temp.Add(cardkeys[i]);
                    }
                }
                if (cardsStat[15] != 1 || temp.Count < 3 || temp.Min() != 3 || cardkeys.Max() > 15)
                {
                    return false;
                }
                keyvalue = 2;
            }
            // In the plain case the full key list is checked. A run may end at A (14); any 2 was
            // handled above, and a joker key breaks the contiguity test.
            if (temp == null)
            {
                temp = cardkeys;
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
        /// 查找所有炸弹
        /// </summary>
        public static List<int> FindZhadanList(List<int> allcards)
        {
            // Returns the card ids of every bomb in the hand as one flat list. That is all ids of
            // each key holding four or more cards, in the order the dictionary enumerates its
            // keys, followed by all jokers when there are at least two. Unlike FindZhadan, it
            // applies no comparison and no upper group size.
            Dictionary<int, List<int>> cards = new Dictionary<int, List<int>>();
            List<int> cardkeys = new List<int>();
            int key = 0;
            
            foreach (int card in allcards)
            {
                //转牌值 2 == 15 A == 14
                if (card > 51)
                {
                    key = card;
                }
                else
                {
                    key = card % 13 + 1;
                    if (key < 3)
                    {
                        key += 13;
                    }
                }

                if (!cards.ContainsKey(key))
                {
                    cards.Add(key, new List<int>());
                    cardkeys.Add(key);
                }
                cards[key].Add(card);
            }
            List<int> boms = new List<int>();
            foreach (int cardValue in cards.Keys)
            {
                if (cards[cardValue].Count >= 4)
                {
                    for (int i = 0; i < cards[cardValue].Count; i++)
                    {
                        boms.Add(cards[cardValue][i]);
                    }
                }
            }
            int xwCount = 0;
            int dwCount = 0;
            if (cards.ContainsKey(CARDKEYXW))
            {
                xwCount = cards[CARDKEYXW].Count;
            }
            if (cards.ContainsKey(CARDKEYDW))
            {
                dwCount = cards[CARDKEYDW].Count;
            }
            if (xwCount + dwCount >= 2)
            {
                if (cards.ContainsKey(CARDKEYXW))
                {
                    for (int i = 0; i < cards[CARDKEYXW].Count; i++)
                    {
                        boms.Add(cards[CARDKEYXW][i]);
                    }
                }
                if (cards.ContainsKey(CARDKEYDW))
                {
                    for (int i = 0; i < cards[CARDKEYDW].Count; i++)
                    {
                        boms.Add(cards[CARDKEYDW][i]);
                    }
                }
            }
            return boms;
        }

        /// <summary>
        /// Groups like GetCardType and returns the bomb type of a play with its key in keyvalue: 1
        /// four, 3 five, 5 six, 6 seven, 10 eight of a kind, 2 two jokers, 7 three jokers, 11 four
        /// jokers, and 0 for anything else.
        /// </summary>
        public static int GetBombType(List<int> allcards, out int keyvalue)
        {
            keyvalue = 0;
            Dictionary<int, List<int>> cards = new Dictionary<int, List<int>>();
            Dictionary<int, int> cardsDic = new Dictionary<int, int>();
            List<int> cardkeys = new List<int>();
            int key = 0;
            int card = 0;
            for (int i = 0; i < allcards.Count; i++)
            {
                card = allcards[i];
                //转牌值 2 == 15 A == 14
                if (card > 51)
                {
                    key = card;
                }
                else
                {
                    key = card % 13 + 1;
                    if (key < 3)
                    {
                        key += 13;
                    }
                }
                if (!cards.ContainsKey(key))
                {
                    cards.Add(key, new List<int>());
                    cardsDic.Add(key, 0);
                    cardkeys.Add(key);
                }
                cards[key].Add(card);
                cardsDic[key] += 1;
            }
            cardkeys.Sort();
            return GetBombType(cardsDic, cardkeys, allcards, out keyvalue);
        }

        /// <summary>
        /// A single key gives a rank bomb by group size, or type 2 for two cards of one joker id;
        /// two cards of one non-joker key return 0. With two keys, the play is a bomb only when
        /// both joker ids are present, at 2, 3 or 4 cards, and keyvalue then stays 0.
        /// </summary>
        private static int GetBombType(Dictionary<int, int> cardsStat, List<int> cardkeys, List<int> cards, out int keyvalue)
        {
            keyvalue = 0;
            if (cardsStat == null || cardsStat.Count == 0)
            {
                return 0;
            }
            if (cardsStat.Count == 1)
            {
                foreach (KeyValuePair<int, int> kv in cardsStat)
                {
                    if (kv.Value == 2)
                    {
                        keyvalue = kv.Key;
                        if (kv.Key == CARDKEYXW) //王炸
                        {
                            return 2;
                        }
                        if (kv.Key == CARDKEYDW)
                        {
                            return 2;
                        }
                    }
                    if (kv.Value == 4)
                    {
                        keyvalue = kv.Key;
                        return 1;
                    }
                    if (cardsStat[kv.Key] == 5)
                    {
                        keyvalue = kv.Key;
                        return 3;
                    }
                    if (cardsStat[kv.Key] == 6)
                    {
                        keyvalue = kv.Key;
                        return 5;
                    }
                    if (cardsStat[kv.Key] == 7)
                    {
                        keyvalue = kv.Key;
                        return 6;
                    }
                    if (cardsStat[kv.Key] == 8)
                    {
                        keyvalue = kv.Key;
                        return 10;
                    }
                }
            }
            else if (cardkeys.Count == 2)//三带一 127,127,127,145  三带二127,127,127,145,146
            {
                //王炸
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
            }
            return 0;
        }

        /// <summary>
        /// Lists every bomb key in the hand, with no comparison, for Tips to remove from its
        /// ordinary searches. It adds one joker marker when there are two to four jokers: 52 if a
        /// small joker is among two jokers or there are three or four, and 53 for two big jokers.
        /// It then adds each key holding four to eight cards. The ascending sort puts the marker
        /// after all rank keys.
        /// </summary>
        private static List<int> FindAllZhadan(Dictionary<int, int> cardsStat)
        {
            List<int> zhadanKys = new List<int>();
            int xwCount = 0;
            int dwCount = 0;
            if (cardsStat.ContainsKey(CARDKEYXW))
            {
                xwCount = cardsStat[CARDKEYXW];
            }
            if (cardsStat.ContainsKey(CARDKEYDW))
            {
                dwCount = cardsStat[CARDKEYDW];
            }

            if (xwCount + dwCount == 2)
            {
                if (xwCount > 0)
                {
                    zhadanKys.Add(CARDKEYXW);
                }
                else
                {
                    zhadanKys.Add(CARDKEYDW);
                }
            }
            else if (xwCount + dwCount == 3)
            {
                zhadanKys.Add(CARDKEYXW);
            }
            else if (xwCount + dwCount == 4)
            {
                zhadanKys.Add(CARDKEYXW);
            }

            foreach (KeyValuePair<int, int> kv in cardsStat)
            {
                if (kv.Value >= 4)
                {
                    if (kv.Value == 4)
                    {
                        zhadanKys.Add(kv.Key);
                    }
                    else if (kv.Value == 5)
                    {
                        zhadanKys.Add(kv.Key);
                    }
                    else if (kv.Value == 6)
                    {
                        zhadanKys.Add(kv.Key);
                    }
                    else if (kv.Value == 7)
                    {
                        zhadanKys.Add(kv.Key);
                    }
                    else if (kv.Value == 8)
                    {
                        zhadanKys.Add(kv.Key);
                    }
                }
            }
            zhadanKys.Sort();
            return zhadanKys;
        }
    }
}
