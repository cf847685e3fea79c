/*
 * Builds hint lists of playable card groups from a hand and works out the ranking value of a
 * played group. GetCardsInfo (or GetOutCardsInfo) first groups raw server card numbers into three
 * views that share the same keys: the cards under each sort number, the count under each sort
 * number, and the ascending list of those sort numbers. Each public Get...TipBySort method fills
 * one list in a fixed order. First come groups that match the played shape and beat cardvalue,
 * then 4–5 card stacks, same-suit groups, 6–8 card stacks, stacks padded with fengRenPeiNum, and
 * the four-card group under keys 15 and 16. GetAllZha builds only stack-type answers to a played
 * stack, and key 14 is the key whose cards are counted as fengRenPei cards.
 */
using System.Collections.Generic;

namespace DDZ
{

    /// <summary>
    /// All members are static and the class keeps no fields, so every result depends only on the
    /// arguments. Callers must pass cardsDict, cardsStat and cardkeys built from the same hand as
    /// allCards, or the tips will mix two hands.
    /// </summary>
    public class DDZSuperGuanEggCardHelperVersion2
    {
        /// <summary>
        /// Returns false for a null or empty list, so an empty group never counts as all JiPai.
        /// Otherwise it stops at the first card that EggCardInfo.GetIsJiPaiByServerNum rejects, and
        /// it returns true only when every card passes.
        /// </summary>
        private static bool IsAllJiPai(List<int> cards, int fengRenPeiNum)
        {
            if (cards == null || cards.Count == 0)
            {
                return false;
            }
            foreach (int card in cards)
            {
                if (!EggCardInfo.GetIsJiPaiByServerNum(card, fengRenPeiNum))
                {
                    return false;
                }
            }
            return true;
        }
        #region 获取牌最大值
        /// <summary>
        /// Returns the ranking value of an already-classified group. The card types in the first
        /// case group are ranked by a single key, and the other listed types are handed to the
        /// matching DDZGuanEggCardHelper check, which writes the value through its out parameter.
        /// Any cardType not listed leaves the result at 0.
        /// </summary>
        public static int GetTopCardsValue(List<int> topcards, int cardType, int fengRenPeiNum)
        {
            int cardvalue = 0;
            Dictionary<int, List<int>> cardsDict;
            Dictionary<int, int> cardsStat;
            List<int> cardkeys;
            // The grouped views are built before the switch because every delegated check below
            // takes them as inputs together with the raw cards.
            GetCardsInfo(topcards, fengRenPeiNum, out cardsDict, out cardsStat, out cardkeys);
            switch (cardType)
            {
                // These types are ranked by one sort key. A group made only of JiPai cards has no
                // natural key of its own, so it gets the fixed value 14.
                case 1:
                case 2:
                case 3:
                case 13:
                    if (IsAllJiPai(topcards, fengRenPeiNum))
                    {
                        // 14 is the same key that GetCardsInfo uses for the fengRenPei cards, so
                        // an all-JiPai group ranks at that key.
                        cardvalue = 14;
                    }
                    else
                    {
                        // Skips key 14 so that padding cards do not set the value. Example: a pair
                        // grouped as {9:1, 14:1} gives 9. It takes the first key enumerated from
                        // cardsStat, so a group with more than one other key is ranked by
                        // whichever key comes out first.
                        foreach (var item in cardsStat)
                        {
                            if (item.Key != 14)
                            {
                                cardvalue = item.Key;
                                break;
                            }
                        }
                    }
                    break;

                // These calls are made for their out value only, and the boolean or type results
                // they return are ignored here.
                case 15:
                    DDZGuanEggCardHelper.GetCardType(cardkeys, cardsStat, cardsDict, topcards, fengRenPeiNum, out cardvalue, 0);
                    break;

                case 5:
                    DDZGuanEggCardHelper.IsSanDaiDui(cardkeys, cardsStat, cardsDict, topcards, fengRenPeiNum, out cardvalue);
                    break;

                case 6:
                    DDZGuanEggCardHelper.IsShunzi(cardkeys, cardsStat, cardsDict, topcards, fengRenPeiNum, out cardvalue);
                    break;

                case 7:
                    DDZGuanEggCardHelper.IsLiandui(cardkeys, cardsStat, cardsDict, topcards, fengRenPeiNum, out cardvalue);
                    break;

                case 8:
                    DDZGuanEggCardHelper.IsFeijhi0(cardkeys, cardsStat, cardsDict, topcards, fengRenPeiNum, out cardvalue);
                    break;
            }
            return cardvalue;
        }
        #endregion

        #region 查找牌数据
        /// <summary>
        /// Groups cards by EggCardInfo.GetSortedNumByServerNum. Example: cards a, b, c with sort
        /// numbers 5, 5, 9 give cardsDict {5:[a,b], 9:[c]}, cardsStatDict {5:2, 9:1} and cardKeys
        /// [5, 9]. A null or empty input still returns three empty collections, never null, so
        /// callers can index into them without a check.
        /// </summary>
        public static void GetCardsInfo(List<int> allcards, int fengRenPeiNum, out Dictionary<int, List<int>> cardsDict, out Dictionary<int, int> cardsStatDict, out List<int> cardKeys)
        {
            cardsDict = new Dictionary<int, List<int>>();
            cardsStatDict = new Dictionary<int, int>();
            cardKeys = new List<int>();
            if (allcards == null || allcards.Count == 0)
            {
                return;
            }
            int num;
            int value;
            for (int i = 0; i < allcards.Count; i++)
            {
                value = allcards[i];
                // The sort number depends on fengRenPeiNum, so the same server number can land
                // under a different key when fengRenPeiNum changes.
                num = EggCardInfo.GetSortedNumByServerNum(value, fengRenPeiNum);
                // A new key is added to all three collections at once, which keeps them holding
                // exactly the same set of keys.
                if (!cardsDict.ContainsKey(num))
                {
                    cardsDict.Add(num, new List<int>());
                    cardsStatDict.Add(num, 0);
                    cardKeys.Add(num);
                }
                // Each list keeps cards in input order, so ChaiPaiToTip and the Add...Tip methods,
                // which take the first cards of a key, depend on that order.
                cardsDict[num].Add(value);
                cardsStatDict[num] = cardsStatDict[num] + 1;
            }
            // The tip builders walk cardKeys in order, so this ascending sort is what makes every
            // tip list run from low keys to high within each step.
            cardKeys.Sort();
        }

        /// <summary>
        /// Same grouping as GetCardsInfo, but the key comes from
        /// EggCardInfo.GetContainLaiziOriginalSortNum and fengRenPeiNum plays no part. The same
        /// hand can therefore group differently here than under GetCardsInfo.
        /// </summary>
        public static void GetOutCardsInfo(List<int> allcards, out Dictionary<int, List<int>> cardsDict, out Dictionary<int, int> cardsStatDict, out List<int> cardKeys)
        {
            cardsDict = new Dictionary<int, List<int>>();
            cardsStatDict = new Dictionary<int, int>();
            cardKeys = new List<int>();
            if (allcards == null || allcards.Count == 0)
            {
                return;
            }
            int num;
            int value;
            for (int i = 0; i < allcards.Count; i++)
            {
                value = allcards[i];
                num = EggCardInfo.GetContainLaiziOriginalSortNum(value);
                if (!cardsDict.ContainsKey(num))
                {
                    cardsDict.Add(num, new List<int>());
                    cardsStatDict.Add(num, 0);
                    cardKeys.Add(num);
                }
                cardsDict[num].Add(value);
                cardsStatDict[num] = cardsStatDict[num] + 1;
            }
            cardKeys.Sort();
        }
        #endregion

        #region 添加提示
        /// <summary>
        /// For each key above cardvalue it tries to build a three-card part and a two-card part and
        /// keeps the result only when it has exactly five cards. Example: cardvalue 6, key 8 holds
        /// 2 cards, one fengRenPei card is available and key 5 holds 2 cards; this gives [8, 8,
        /// fengRenPeiNum, 5, 5].
        /// </summary>
        private static void Add3Dai2ToTip(List<List<int>> allTips, Dictionary<int, List<int>> cardsDict, Dictionary<int, int> cardsStat, List<int> cardkeys, int cardvalue, int fengRenPeiNum)
        {
            int fengrencount = 0;
            // Counts the usable fengRenPei cards only when key 14 is present, because indexing
            // cardsDict[14] without it would throw.
            if (cardkeys.IndexOf(14) != -1)
            {
                fengrencount = DDZGuanEggCardHelper.GetFengRenPeiCount(cardsDict[14], fengRenPeiNum);
            }
            foreach (var item in cardkeys)
            {
                if (item > cardvalue)
                {
                    // The fengRenPei budget is reset for every candidate key, since each tip is a
                    // separate option and not a share of one hand.
                    int tmpnum = fengrencount;
                    List<int> cardstmp = new List<int>();
                    // Only keys with exactly 1, 2 or 3 cards can form the triple. A key with 4 or
                    // more cards, or a shortfall of fengRenPei cards, leaves cardstmp without a
                    // triple, and the five-card check below then drops that candidate.
                    if (cardsStat[item] == 3)
                    {
                        cardstmp.AddRange(cardsDict[item]);
                    }
                    else if (cardsStat[item] == 2 && tmpnum > 0)
                    {
                        cardstmp.AddRange(cardsDict[item]);
                        // The padding is the value fengRenPeiNum itself, not a card taken from
                        // cardsDict[14].
                        cardstmp.Add(fengRenPeiNum);
                        tmpnum--;
                    }
                    else if (cardsStat[item] == 1 && tmpnum > 1)
                    {
                        cardstmp.AddRange(cardsDict[item]);
                        cardstmp.Add(fengRenPeiNum);
                        cardstmp.Add(fengRenPeiNum);
                        tmpnum -= 2;
                    }
                    // The second part is taken in priority order: first an exact pair from another
                    // key, then two cards split from another key's triple, and last a single plus
                    // a fengRenPei card. Each search stops at the lowest key that fits, because
                    // cardkeys is ascending.
                    bool pairFound = false;
                    foreach (var keyitem in cardkeys)
                    {
                        if (keyitem != item)
                        {
                            if (cardsStat[keyitem] == 2)
                            {
                                cardstmp.AddRange(cardsDict[keyitem]);
                                pairFound = true;
                                break;
                            }
                        }
                    }
                    if (!pairFound)
                    {
                        foreach (var keyitem in cardkeys)
                        {
                            if (keyitem != item)
                            {
                                if (cardsStat[keyitem] == 3)
                                {
                                    cardstmp.Add(cardsDict[keyitem][0]);
                                    cardstmp.Add(cardsDict[keyitem][1]);
                                    pairFound = true;
                                    break;
                                }
                            }
                        }
                    }
                    // The last option pairs a lone card with fengRenPeiNum, and only when the
                    // budget left after building the triple is above zero.
                    if (!pairFound)
                    {
                        foreach (var keyitem in cardkeys)
                        {
                            if (keyitem != item)
                            {
                                if (cardsStat[keyitem] == 1 && tmpnum > 0)
                                {
                                    cardstmp.Add(cardsDict[keyitem][0]);
                                    cardstmp.Add(fengRenPeiNum);
                                    break;
                                }
                            }
                        }
                    }
                    // The length check is the only filter on the result, so any candidate whose
                    // triple or second part could not be built is dropped here.
                    if (cardstmp.Count == 5)
                    {
                        allTips.Add(cardstmp);
                    }
                }
            }
        }

        /// <summary>
        /// Adds every stack of exactly 4 cards and then every stack of exactly 5 cards. Ascending
        /// key order within each size puts all 4-card stacks ahead of all 5-card stacks.
        /// </summary>
        private static void Add4Or5ZhaToTips(List<List<int>> allTips, Dictionary<int, List<int>> cardsDict, Dictionary<int, int> cardsStat, List<int> cardkeys)
        {
            for (int bombCount = 4; bombCount <= 5; bombCount++)
            {
                foreach (var item in cardkeys)
                {
                    if (cardsStat[item] == bombCount)
                    {
                        List<int> cardstmp = new List<int>();
                        cardstmp.AddRange(cardsDict[item]);
                        allTips.Add(cardstmp);
                    }
                }
            }
        }

        /// <summary>
        /// Same walk as Add4Or5ZhaToTips for sizes 6, 7 and 8. A key holding more than 8 cards is
        /// not added by this method.
        /// </summary>
        private static void Add6OrMoreZhaToTips(List<List<int>> allTips, Dictionary<int, List<int>> cardsDict, Dictionary<int, int> cardsStat, List<int> cardkeys)
        {
            for (int bombCount = 6; bombCount <= 8; bombCount++)
            {
                foreach (var item in cardkeys)
                {
                    if (cardsStat[item] == bombCount)
                    {
                        List<int> cardstmp = new List<int>();
                        cardstmp.AddRange(cardsDict[item]);
                        allTips.Add(cardstmp);
                    }
                }
            }
        }

        /// <summary>
        /// Adds stacks of exactly upcardsCount cards whose key is above upcardvalue. Example:
        /// upcardsCount 4 and upcardvalue 9 add a 4-card stack at key 11 but not one at key 7.
        /// </summary>
        private static void AddSameCountBiggerZhaToTip(List<List<int>> allTips, int upcardsCount, int upcardvalue, Dictionary<int, List<int>> cardsDict, Dictionary<int, int> cardsStat, List<int> cardkeys)
        {
            foreach (var item in cardkeys)
            {
                if (cardsStat[item] == upcardsCount && item > upcardvalue)
                {
                    List<int> cardstmp = new List<int>();
                    cardstmp.AddRange(cardsDict[item]);
                    allTips.Add(cardstmp);
                }
            }
        }

        /// <summary>
        /// Adds every stack strictly larger than upcardsCount, whatever its key. Keys 14, 15 and 16
        /// are not excluded here.
        /// </summary>
        private static void AddMoreCountZhaToTip(List<List<int>> allTips, int upcardsCount, Dictionary<int, List<int>> cardsDict, Dictionary<int, int> cardsStat, List<int> cardkeys)
        {
            foreach (var item in cardkeys)
            {
                if (cardsStat[item] > upcardsCount)
                {
                    List<int> cardstmp = new List<int>();
                    cardstmp.AddRange(cardsDict[item]);
                    allTips.Add(cardstmp);
                }
            }
        }

        /// <summary>
        /// Adds every stack of exactly needCount cards, whatever its key value.
        /// </summary>
        private static void AddNXingZhaToTip(List<List<int>> allTips, int needCount, Dictionary<int, List<int>> cardsDict, Dictionary<int, int> cardsStat, List<int> cardkeys)
        {
            foreach (var item in cardkeys)
            {
                if (cardsStat[item] == needCount)
                {
                    List<int> cardstmp = new List<int>();
                    cardstmp.AddRange(cardsDict[item]);
                    allTips.Add(cardstmp);
                }
            }
        }

        /// <summary>
        /// Builds stacks of the played size that use one fengRenPei card. A natural stack one card
        /// short and above the played value is completed with fengRenPeiNum. Example: played 5
        /// cards at value 8 and key 10 holding 4 cards gives [10, 10, 10, 10, fengRenPeiNum].
        /// </summary>
        private static void AddSameCountBiggerWith1FengRenPeiZhaToTips(List<List<int>> allTips, int upcardsCount, int upcardsValue, Dictionary<int, List<int>> cardsDict, Dictionary<int, int> cardsStat, List<int> cardkeys, int fengRenPeiNum)
        {
            // Played groups under 4 cards get no padded answers.
            if (upcardsCount < 4)
            {
                return;
            }
            int fengrenpeiCount = 0;
            if (cardkeys.IndexOf(14) != -1)//是否存在风赖牌
            {
                fengrenpeiCount = DDZGuanEggCardHelper.GetFengRenPeiCount(cardsDict[14], fengRenPeiNum);
            }
            if (fengrenpeiCount > 0)
            {
                foreach (var item in cardkeys)
                {
                    // Keys 14, 15 and 16 are never padded, so the fengRenPei cards themselves and
                    // those two top keys are not stretched into larger stacks.
                    if (item != 14 && item != 15 && item != 16)
                    {
                        if (cardsStat[item] == upcardsCount - 1 && item > upcardsValue)
                        {
                            List<int> cardstmp = new List<int>();
                            cardstmp.AddRange(cardsDict[item]);
                            cardstmp.Add(fengRenPeiNum);
                            allTips.Add(cardstmp);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same as the one-card version, but it needs at least two fengRenPei cards and completes
        /// natural stacks that are two cards short.
        /// </summary>
        private static void AddSameCountBiggerWith2FengRenPeiZhaToTips(List<List<int>> allTips, int upcardsCount, int upcardsValue, Dictionary<int, List<int>> cardsDict, Dictionary<int, int> cardsStat, List<int> cardkeys, int fengRenPeiNum)
        {
            if (upcardsCount < 4)
            {
                return;
            }
            int fengrenpeiCount = 0;
            if (cardkeys.IndexOf(14) != -1)//是否存在风赖牌
            {
                fengrenpeiCount = DDZGuanEggCardHelper.GetFengRenPeiCount(cardsDict[14], fengRenPeiNum);
            }
            if (fengrenpeiCount > 1)
            {
                foreach (var item in cardkeys)
                {
                    if (item != 14 && item != 15 && item != 16)
                    {
                        if (cardsStat[item] == upcardsCount - 2 && item > upcardsValue)
                        {
                            List<int> cardstmp = new List<int>();
                            cardstmp.AddRange(cardsDict[item]);
                            cardstmp.Add(fengRenPeiNum);
                            cardstmp.Add(fengRenPeiNum);
                            allTips.Add(cardstmp);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Offers every padded size from minBombCardsCount up to 12. For each size i it completes
        /// natural stacks of i - 1 cards with one fengRenPeiNum. Example: with minBombCardsCount 4,
        /// a key holding 3 cards gives [x, x, x, fengRenPeiNum] at i = 4.
        /// </summary>
        private static void AddWith1FengRenPeiZhaToTips(List<List<int>> allTips, Dictionary<int, List<int>> cardsDict, Dictionary<int, int> cardsStat, List<int> cardkeys, int fengRenPeiNum, int minBombCardsCount)
        {
            if (minBombCardsCount < 4)
            {
                return;
            }
            int fengrenpeiCount = 0;
            if (cardkeys.IndexOf(14) != -1)//是否存在风赖牌
            {
                fengrenpeiCount = DDZGuanEggCardHelper.GetFengRenPeiCount(cardsDict[14], fengRenPeiNum);
            }
            if (fengrenpeiCount > 0)
            {
                // The outer loop runs by target size, so all size-4 answers are listed before
                // size-5 answers and so on, each in ascending key order.
                for (int i = minBombCardsCount; i < 13; i++)
                {
                    foreach (var item in cardkeys)
                    {
                        if (item != 14 && item != 15 && item != 16)
                        {
                            if (cardsStat[item] == i - 1)
                            {
                                List<int> cardstmp = new List<int>();
                                cardstmp.AddRange(cardsDict[item]);
                                cardstmp.Add(fengRenPeiNum);
                                allTips.Add(cardstmp);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Needs at least two fengRenPei cards. For each target size i from minBombCardsCount up to
        /// 12, it completes natural stacks of i - 2 cards with two fengRenPeiNum values.
        /// </summary>
        private static void AddWith2FengRenPeiZhaToTips(List<List<int>> allTips, Dictionary<int, List<int>> cardsDict, Dictionary<int, int> cardsStat, List<int> cardkeys, int fengRenPeiNum, int minBombCardsCount)
        {
            if (minBombCardsCount < 4)
            {
                return;
            }
            int fengrenpeiCount = 0;
            if (cardkeys.IndexOf(14) != -1)//是否存在风赖牌
            {
                fengrenpeiCount = DDZGuanEggCardHelper.GetFengRenPeiCount(cardsDict[14], fengRenPeiNum);
            }
            if (fengrenpeiCount > 1)
            {
                for (int i = minBombCardsCount; i < 13; i++)
                {
                    foreach (var item in cardkeys)
                    {
                        if (item != 14 && item != 15 && item != 16)
                        {
                            if (cardsStat[item] == i - 2)
                            {
                                List<int> cardstmp = new List<int>();
                                cardstmp.AddRange(cardsDict[item]);
                                cardstmp.Add(fengRenPeiNum);
                                cardstmp.Add(fengRenPeiNum);
                                allTips.Add(cardstmp);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Needs at least three fengRenPei cards. It walks the same target sizes as the versions
        /// above, matches natural stacks against i - 2, and appends three fengRenPeiNum values to
        /// each match.
        /// </summary>
        private static void AddWith3FengRenPeiZhaToTips(List<List<int>> allTips, Dictionary<int, List<int>> cardsDict, Dictionary<int, int> cardsStat, List<int> cardkeys, int fengRenPeiNum, int minBombCardsCount)
        {
            if (minBombCardsCount < 4)
            {
                return;
            }
            int fengrenpeiCount = 0;
            if (cardkeys.IndexOf(14) != -1)//是否存在风赖牌
            {
                fengrenpeiCount = DDZGuanEggCardHelper.GetFengRenPeiCount(cardsDict[14], fengRenPeiNum);
            }
            if (fengrenpeiCount > 2)
            {
                for (int i = minBombCardsCount; i < 13; i++)
                {
                    foreach (var item in cardkeys)
                    {
                        if (item != 14 && item != 15 && item != 16)
                        {
                            if (cardsStat[item] == i - 2)
                            {
                                List<int> cardstmp = new List<int>();
                                cardstmp.AddRange(cardsDict[item]);
                                cardstmp.Add(fengRenPeiNum);
                                cardstmp.Add(fengRenPeiNum);
                                cardstmp.Add(fengRenPeiNum);
                                allTips.Add(cardstmp);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Needs at least four fengRenPei cards. It walks the same target sizes, matches natural
        /// stacks against i - 2, and appends four fengRenPeiNum values to each match.
        /// </summary>
        private static void AddWith4FengRenPeiZhaToTips(List<List<int>> allTips, Dictionary<int, List<int>> cardsDict, Dictionary<int, int> cardsStat, List<int> cardkeys, int fengRenPeiNum, int minBombCardsCount)
        {
            if (minBombCardsCount < 4)
            {
                return;
            }
            int fengrenpeiCount = 0;
            if (cardkeys.IndexOf(14) != -1)//是否存在风赖牌
            {
                fengrenpeiCount = DDZGuanEggCardHelper.GetFengRenPeiCount(cardsDict[14], fengRenPeiNum);
            }
            if (fengrenpeiCount > 3)
            {
                for (int i = minBombCardsCount; i < 13; i++)
                {
                    foreach (var item in cardkeys)
                    {
                        if (item != 14 && item != 15 && item != 16)
                        {
                            if (cardsStat[item] == i - 2)
                            {
                                List<int> cardstmp = new List<int>();
                                cardstmp.AddRange(cardsDict[item]);
                                cardstmp.Add(fengRenPeiNum);
                                cardstmp.Add(fengRenPeiNum);
                                cardstmp.Add(fengRenPeiNum);
                                cardstmp.Add(fengRenPeiNum);
                                allTips.Add(cardstmp);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Collects same-suit groups from DDZGuanEggCardHelper.GetTongHuaGroups for type arguments
        /// 3 and 2. It keeps only groups whose SortNum is above cardvalue and lists them in
        /// ascending SortNum order.
        /// </summary>
        private static void AddTongHuaToTips(List<List<int>> allTips, List<int> allcards, int fengRenPeiNum, int cardvalue)
        {
            List<int> bombvalues = new List<int>() { 3, 2 };
            List<EggCardTongHuaShunGroup> tonghuaGroups = new List<EggCardTongHuaShunGroup>();
            for (int i = 0; i < bombvalues.Count; i++)
            {
                int bombtype = bombvalues[i];
                var tmpgroups = DDZGuanEggCardHelper.GetTongHuaGroups(allcards, fengRenPeiNum, bombtype);
                foreach (var item in tmpgroups)
                {
                    // A cardvalue of 0 keeps every group, which is how the tip methods ask for all
                    // same-suit groups whatever was played.
                    if (item.SortNum > cardvalue)
                    {
                        tonghuaGroups.Add(item);
                    }
                }
            }
            int count = tonghuaGroups.Count;
            if (count > 1)
            {
                int i, j;
                EggCardTongHuaShunGroup key;
                // Insertion sort on SortNum. The strict less-than keeps equal groups in the order
                // they were collected, so at equal SortNum type 3 groups stay ahead of type 2
                // groups. Example: SortNums 7, 4, 9 become 4, 7, 9.
                for (i = 1; i < count; i++)
                {
                    key = tonghuaGroups[i];
                    for (j = i - 1; j > -1 && key.SortNum < tonghuaGroups[j].SortNum; j--)
                    {
                        tonghuaGroups[j + 1] = tonghuaGroups[j];
                    }
                    tonghuaGroups[j + 1] = key;
                }
            }
            for (int i = 0; i < count; i++)
            {
                // Each group's own CardsServerNumList is added to the tips, not a copy of it.
                allTips.Add(tonghuaGroups[i].CardsServerNumList);
            }
        }
        /// <summary>
        /// Adds one four-card tip only when keys 15 and 16 both hold exactly 2 cards. Any other
        /// count at either key adds nothing.
        /// </summary>
        private static void AddTianWanZhaToTips(List<List<int>> allTips, Dictionary<int, List<int>> cardsDict, Dictionary<int, int> cardsStat)
        {
            if (cardsStat.ContainsKey(15) && cardsStat.ContainsKey(16))
            {
                if ((cardsStat[15] == 2 && cardsStat[16] == 2))
                {
                    List<int> cardstmp = new List<int>();
                    cardstmp.AddRange(cardsDict[15]);
                    cardstmp.AddRange(cardsDict[16]);
                    allTips.Add(cardstmp);
                }
            }
        }

        /// <summary>
        /// Splits needCount cards off every key above cardvalue that holds exactly paiCount cards.
        /// Example: cardvalue 6, paiCount 3, needCount 2 and key 8 with three cards give the first
        /// two cards of key 8. needCount must not exceed paiCount, or the indexing below runs past
        /// the key's list.
        /// </summary>
        private static void ChaiPaiToTip(List<List<int>> allTips, int cardvalue, int paiCount, int needCount, Dictionary<int, List<int>> cardsDict, Dictionary<int, int> cardsStat, List<int> cardkeys)
        {
            foreach (var item in cardkeys)
            {
                if (item > cardvalue && cardsStat[item] == paiCount)
                {
                    List<int> cardstmp = new List<int>();
                    for (int i = 0; i < needCount; i++)
                    {
                        cardstmp.Add(cardsDict[item][i]);
                    }
                    allTips.Add(cardstmp);
                }
            }
        }
        #endregion

        #region 获取各种牌的提示
        /// <summary>
        /// Single-card tips. Calling ChaiPaiToTip with counts 1, 2 and 3 in that order lists cards
        /// from lone keys first, then cards split from pairs, then cards split from triples, each
        /// group above cardvalue and ascending.
        /// </summary>
        public static List<List<int>> GetDanTipBySort(List<int> allCards, Dictionary<int, List<int>> cardsDict, Dictionary<int, int> cardsStat, List<int> cardkeys, int cardvalue, int fengRenPeiNum)
        {
            List<List<int>> allTips = new List<List<int>>();
            for (int i = 1; i <= 3; i++)
            {
                ChaiPaiToTip(allTips, cardvalue, i, 1, cardsDict, cardsStat, cardkeys);
            }
            Add4Or5ZhaToTips(allTips, cardsDict, cardsStat, cardkeys);
            // The same-suit step and the padded bomb steps use threshold 0 and minimum size 4, so
            // every bomb-type answer is offered no matter how high the played single was.
            AddTongHuaToTips(allTips, allCards, fengRenPeiNum, 0);
            Add6OrMoreZhaToTips(allTips, cardsDict, cardsStat, cardkeys);
            AddWith1FengRenPeiZhaToTips(allTips, cardsDict, cardsStat, cardkeys, fengRenPeiNum, 4);
            AddWith2FengRenPeiZhaToTips(allTips, cardsDict, cardsStat, cardkeys, fengRenPeiNum, 4);
            AddWith3FengRenPeiZhaToTips(allTips, cardsDict, cardsStat, cardkeys, fengRenPeiNum, 4);
            AddWith4FengRenPeiZhaToTips(allTips, cardsDict, cardsStat, cardkeys, fengRenPeiNum, 4);
            AddTianWanZhaToTips(allTips, cardsDict, cardsStat);
            return allTips;
        }

        /// <summary>
        /// Pair tips follow the same order as single tips. Exact pairs above cardvalue come first,
        /// then two cards split from triples, then the same bomb-type steps.
        /// </summary>
        public static List<List<int>> GetDuiTipBySort(List<int> allCards, Dictionary<int, List<int>> cardsDict, Dictionary<int, int> cardsStat, List<int> cardkeys, int cardvalue, int fengRenPeiNum)
        {
            List<List<int>> allTips = new List<List<int>>();
            for (int i = 2; i <= 3; i++)
            {
                ChaiPaiToTip(allTips, cardvalue, i, 2, cardsDict, cardsStat, cardkeys);
            }
            Add4Or5ZhaToTips(allTips, cardsDict, cardsStat, cardkeys);
            AddTongHuaToTips(allTips, allCards, fengRenPeiNum, 0);
            Add6OrMoreZhaToTips(allTips, cardsDict, cardsStat, cardkeys);
            AddWith1FengRenPeiZhaToTips(allTips, cardsDict, cardsStat, cardkeys, fengRenPeiNum, 4);
            AddWith2FengRenPeiZhaToTips(allTips, cardsDict, cardsStat, cardkeys, fengRenPeiNum, 4);
            AddWith3FengRenPeiZhaToTips(allTips, cardsDict, cardsStat, cardkeys, fengRenPeiNum, 4);
            AddWith4FengRenPeiZhaToTips(allTips, cardsDict, cardsStat, cardkeys, fengRenPeiNum, 4);
            AddTianWanZhaToTips(allTips, cardsDict, cardsStat);
            return allTips;

        }

        /// <summary>
        /// Only keys holding exactly three cards give triple tips. Triples that need fengRenPei
        /// padding are not built here.
        /// </summary>
        public static List<List<int>> GetSanzhangTipBySort(List<int> allCards, Dictionary<int, List<int>> cardsDict, Dictionary<int, int> cardsStat, List<int> cardkeys, int cardvalue, int fengRenPeiNum)
        {
            List<List<int>> allTips = new List<List<int>>();
            ChaiPaiToTip(allTips, cardvalue, 3, 3, cardsDict, cardsStat, cardkeys);
            Add4Or5ZhaToTips(allTips, cardsDict, cardsStat, cardkeys);
            AddTongHuaToTips(allTips, allCards, fengRenPeiNum, 0);
            Add6OrMoreZhaToTips(allTips, cardsDict, cardsStat, cardkeys);
            AddWith1FengRenPeiZhaToTips(allTips, cardsDict, cardsStat, cardkeys, fengRenPeiNum, 4);
            AddWith2FengRenPeiZhaToTips(allTips, cardsDict, cardsStat, cardkeys, fengRenPeiNum, 4);
            AddWith3FengRenPeiZhaToTips(allTips, cardsDict, cardsStat, cardkeys, fengRenPeiNum, 4);
            AddWith4FengRenPeiZhaToTips(allTips, cardsDict, cardsStat, cardkeys, fengRenPeiNum, 4);
            AddTianWanZhaToTips(allTips, cardsDict, cardsStat);
            return allTips;
        }

        /// <summary>
        /// Three-plus-pair tips come from Add3Dai2ToTip, which can pad with fengRenPei cards,
        /// followed by the shared bomb-type steps.
        /// </summary>
        public static List<List<int>> GetSanDai2TipBySort(List<int> allCards, Dictionary<int, List<int>> cardsDict, Dictionary<int, int> cardsStat, List<int> cardkeys, int cardvalue, int fengRenPeiNum)
        {
            List<List<int>> allTips = new List<List<int>>();
            Add3Dai2ToTip(allTips, cardsDict, cardsStat, cardkeys, cardvalue, fengRenPeiNum);
            Add4Or5ZhaToTips(allTips, cardsDict, cardsStat, cardkeys);
            AddTongHuaToTips(allTips, allCards, fengRenPeiNum, 0);
            Add6OrMoreZhaToTips(allTips, cardsDict, cardsStat, cardkeys);
            AddWith1FengRenPeiZhaToTips(allTips, cardsDict, cardsStat, cardkeys, fengRenPeiNum, 4);
            AddWith2FengRenPeiZhaToTips(allTips, cardsDict, cardsStat, cardkeys, fengRenPeiNum, 4);
            AddWith3FengRenPeiZhaToTips(allTips, cardsDict, cardsStat, cardkeys, fengRenPeiNum, 4);
            AddWith4FengRenPeiZhaToTips(allTips, cardsDict, cardsStat, cardkeys, fengRenPeiNum, 4);
            AddTianWanZhaToTips(allTips, cardsDict, cardsStat);
            return allTips;
        }

        /// <summary>
        /// Takes run groups from DDZGuanEggCardHelper.GetPureShunziGroups over the whole hand and
        /// keeps those with SortNum above cardvalue, in the order that helper returns them. The
        /// shared bomb-type steps follow.
        /// </summary>
        public static List<List<int>> GetDanShunTipBySort(List<int> allCards, Dictionary<int, List<int>> cardsDict, Dictionary<int, int> cardsStat, List<int> cardkeys, int cardvalue, int outcardcount, int fengRenPeiNum)
        {
            List<List<int>> allTips = new List<List<int>>();
            var groups = DDZGuanEggCardHelper.GetPureShunziGroups(allCards, fengRenPeiNum);
            foreach (var item in groups)
            {
                if (item.SortNum > cardvalue)
                {
                    allTips.Add(item.CardsServerNumList);
                }
            }
            Add4Or5ZhaToTips(allTips, cardsDict, cardsStat, cardkeys);
            AddTongHuaToTips(allTips, allCards, fengRenPeiNum, 0);
            Add6OrMoreZhaToTips(allTips, cardsDict, cardsStat, cardkeys);
            AddWith1FengRenPeiZhaToTips(allTips, cardsDict, cardsStat, cardkeys, fengRenPeiNum, 4);
            AddWith2FengRenPeiZhaToTips(allTips, cardsDict, cardsStat, cardkeys, fengRenPeiNum, 4);
            AddWith3FengRenPeiZhaToTips(allTips, cardsDict, cardsStat, cardkeys, fengRenPeiNum, 4);
            AddWith4FengRenPeiZhaToTips(allTips, cardsDict, cardsStat, cardkeys, fengRenPeiNum, 4);
            AddTianWanZhaToTips(allTips, cardsDict, cardsStat);
            return allTips;
        }

        /// <summary>
        /// Same pattern as the single-run tips, using the groups returned by
        /// DDZGuanEggCardHelper.GetMubanGroups.
        /// </summary>
        public static List<List<int>> GetShuangShunTipBySort(List<int> allCards, Dictionary<int, List<int>> cardsDict, Dictionary<int, int> cardsStat, List<int> cardkeys, int cardvalue, int outcardcount, int fengRenPeiNum)
        {
            List<List<int>> allTips = new List<List<int>>();
            var groups = DDZGuanEggCardHelper.GetMubanGroups(allCards, fengRenPeiNum);
            foreach (var item in groups)
            {
                if (item.SortNum > cardvalue)
                {
                    allTips.Add(item.CardsServerNumList);
                }
            }
            Add4Or5ZhaToTips(allTips, cardsDict, cardsStat, cardkeys);
            AddTongHuaToTips(allTips, allCards, fengRenPeiNum, 0);
            Add6OrMoreZhaToTips(allTips, cardsDict, cardsStat, cardkeys);
            AddWith1FengRenPeiZhaToTips(allTips, cardsDict, cardsStat, cardkeys, fengRenPeiNum, 4);
            AddWith2FengRenPeiZhaToTips(allTips, cardsDict, cardsStat, cardkeys, fengRenPeiNum, 4);
            AddWith3FengRenPeiZhaToTips(allTips, cardsDict, cardsStat, cardkeys, fengRenPeiNum, 4);
            AddWith4FengRenPeiZhaToTips(allTips, cardsDict, cardsStat, cardkeys, fengRenPeiNum, 4);
            AddTianWanZhaToTips(allTips, cardsDict, cardsStat);
            return allTips;
        }

        /// <summary>
        /// Same pattern again, using the groups returned by DDZGuanEggCardHelper.GetGangbanGroups.
        /// </summary>
        public static List<List<int>> GetSanShunTipBySort(List<int> allCards, Dictionary<int, List<int>> cardsDict, Dictionary<int, int> cardsStat, List<int> cardkeys, int cardvalue, int outcardcount, int fengRenPeiNum)
        {
            List<List<int>> allTips = new List<List<int>>();
            var groups = DDZGuanEggCardHelper.GetGangbanGroups(allCards, fengRenPeiNum);
            foreach (var item in groups)
            {
                if (item.SortNum > cardvalue)
                {
                    allTips.Add(item.CardsServerNumList);
                }
            }
            Add4Or5ZhaToTips(allTips, cardsDict, cardsStat, cardkeys);
            AddTongHuaToTips(allTips, allCards, fengRenPeiNum, 0);
            Add6OrMoreZhaToTips(allTips, cardsDict, cardsStat, cardkeys);
            AddWith1FengRenPeiZhaToTips(allTips, cardsDict, cardsStat, cardkeys, fengRenPeiNum, 4);
            AddWith2FengRenPeiZhaToTips(allTips, cardsDict, cardsStat, cardkeys, fengRenPeiNum, 4);
            AddWith3FengRenPeiZhaToTips(allTips, cardsDict, cardsStat, cardkeys, fengRenPeiNum, 4);
            AddWith4FengRenPeiZhaToTips(allTips, cardsDict, cardsStat, cardkeys, fengRenPeiNum, 4);
            AddTianWanZhaToTips(allTips, cardsDict, cardsStat);
            return allTips;
        }

        /// <summary>
        /// Lists bomb-type answers to a played stack of upcardsCount cards at value upcardvalue.
        /// When the played stack is a five-card same-suit group (upcardsCount 5 and isTonghua),
        /// same-suit answers must beat its value and plain stacks must be larger than 5. Otherwise
        /// it offers equal-size stacks with a higher key, then anything larger.
        /// </summary>
        public static List<List<int>> GetAllZha(List<int> allCards, Dictionary<int, List<int>> cardsDict, Dictionary<int, int> cardsStat, List<int> cardkeys, int upcardvalue, int upcardsCount, int fengRenPeiNum, bool isTonghua)
        {
            List<List<int>> allTips = new List<List<int>>();
            if (upcardsCount == 5 && isTonghua)
            {
                // Here the same-suit groups are filtered by upcardvalue, unlike the other branch,
                // which offers all of them with threshold 0.
                AddTongHuaToTips(allTips, allCards, fengRenPeiNum, upcardvalue);
                AddMoreCountZhaToTip(allTips, 5, cardsDict, cardsStat, cardkeys);
                // Padded answers with one or two fengRenPei cards start at size upcardsCount + 1,
                // so only larger padded stacks are offered. The three- and four-card versions keep
                // a fixed minimum of 4.
                AddWith1FengRenPeiZhaToTips(allTips, cardsDict, cardsStat, cardkeys, fengRenPeiNum, upcardsCount + 1);
                AddWith2FengRenPeiZhaToTips(allTips, cardsDict, cardsStat, cardkeys, fengRenPeiNum, upcardsCount + 1);
                AddWith3FengRenPeiZhaToTips(allTips, cardsDict, cardsStat, cardkeys, fengRenPeiNum, 4);
                AddWith4FengRenPeiZhaToTips(allTips, cardsDict, cardsStat, cardkeys, fengRenPeiNum, 4);
                AddTianWanZhaToTips(allTips, cardsDict, cardsStat);
            }
            else
            {
                // Equal-size natural stacks must have a higher key. Example: a played 4-card stack
                // at 9 gets 4-card stacks at keys above 9.
                AddSameCountBiggerZhaToTip(allTips, upcardsCount, upcardvalue, cardsDict, cardsStat, cardkeys);
                if (upcardsCount == 4)
                {
                    // For a played 4-card stack, exact 5-card stacks are listed, then same-suit
                    // groups, then stacks above 5. The split keeps 5-card stacks ahead of
                    // same-suit groups without listing them twice.
                    AddNXingZhaToTip(allTips, 5, cardsDict, cardsStat, cardkeys);
                    AddTongHuaToTips(allTips, allCards, fengRenPeiNum, 0);
                    AddMoreCountZhaToTip(allTips, 5, cardsDict, cardsStat, cardkeys);
                }
                else if (upcardsCount == 5)
                {
                    // For a played 5-card stack that is not same-suit, every same-suit group is
                    // offered, then stacks above 5.
                    AddTongHuaToTips(allTips, allCards, fengRenPeiNum, 0);
                    AddMoreCountZhaToTip(allTips, upcardsCount, cardsDict, cardsStat, cardkeys);
                }
                else
                {
                    // For any other played size, only strictly larger natural stacks are added
                    // after the equal-size ones.
                    AddMoreCountZhaToTip(allTips, upcardsCount, cardsDict, cardsStat, cardkeys);
                }
                // Equal-size padded answers must also have a higher key, and both helpers return
                // nothing when upcardsCount is under 4.
                AddSameCountBiggerWith1FengRenPeiZhaToTips(allTips, upcardsCount, upcardvalue, cardsDict, cardsStat, cardkeys, fengRenPeiNum);
                AddSameCountBiggerWith2FengRenPeiZhaToTips(allTips, upcardsCount, upcardvalue, cardsDict, cardsStat, cardkeys, fengRenPeiNum);
                AddWith1FengRenPeiZhaToTips(allTips, cardsDict, cardsStat, cardkeys, fengRenPeiNum, upcardsCount + 1);
                AddWith2FengRenPeiZhaToTips(allTips, cardsDict, cardsStat, cardkeys, fengRenPeiNum, upcardsCount + 1);
                AddWith3FengRenPeiZhaToTips(allTips, cardsDict, cardsStat, cardkeys, fengRenPeiNum, 4);
                AddWith4FengRenPeiZhaToTips(allTips, cardsDict, cardsStat, cardkeys, fengRenPeiNum, 4);
                // The four-card group under keys 15 and 16 is always offered last in both branches
                // when the hand holds it.
                AddTianWanZhaToTips(allTips, cardsDict, cardsStat);
            }
            return allTips;
        }
        #endregion
    }
}
