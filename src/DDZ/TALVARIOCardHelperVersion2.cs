/*
 * Builds play hints for a card game from a hand of integer cards and the group the previous player
 * laid down. Tips folds each raw card into a rank key (3 to 15, plus 52 and 53) and groups the
 * hand into three views that travel together: cardsDict (key to raw cards), cardsStat (key to
 * count) and a sorted cardkeys list. It gets the key to beat from GetCardsValue and passes the
 * views to one *TipBySort builder chosen by the type number. Each builder maps the hand's
 * straights, consecutive-pair runs and triple runs, then emits candidates in an order that breaks
 * those structures as little as possible, with GetAllZha's bombs placed between the cheap and the
 * costly candidates. The choice* helpers pick kicker cards the same way from copies of the views
 * with the main group taken out; all members are static and keep no state between calls.
 */
using LitJson;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Random = System.Random;

namespace DDZ
{
    /// <summary>
    /// Every member is static and works only on its arguments. The three views of a hand must agree
    /// with each other: cardsDict maps a rank key to the raw ints held for it, in input order,
    /// cardsStat maps the key to its card count, and cardkeys lists each key once. Methods that
    /// search for runs of keys need cardkeys sorted ascending and need cardsStat to contain every
    /// key in cardkeys, or a dictionary indexer throws.
    /// </summary>
    public class TALVARIOCardHelperVersion2
    {
        /// <summary>
        /// Rank keys as GetCardKey produces them: raw 0–51 become 3..15, and raw 52 and 53 stay 52
        /// and 53. Keys are plain ints, so rank order is numeric order: 3 is the lowest, 15 is the
        /// highest of the 0–51 range, and 52 and 53 sit above all of them.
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
        /// CARDKEYk (13) is both the modulus that folds raw 0–51 into thirteen ranks and the offset
        /// that lifts the remainders 1 and 2 to 14 and 15.
        /// </summary>
        public const int CARDKEYk = 13;
        /// <summary>
        /// CARDKEYA (14) is the highest key a straight may end on in GetHeliShunziKeys, and the
        /// fixed value GetCardsValue returns for type 14.
        /// </summary>
        public const int CARDKEYA = 14;
        /// <summary>
        /// CARDKEYE (15) is the top of the 0–51 range; pair runs, triple runs and bomb runs must
        /// end below it, and CheckWangFire counts only keys above it.
        /// </summary>
        public const int CARDKEYE = 15;
        /// <summary>
        /// For these two constants the raw card and its key are the same int, which is why several
        /// builders add the constant itself to a hint as a card.
        /// </summary>
        public const int CARDKEYXW = 52;
        public const int CARDKEYDW = 53;

        /// <summary>
        /// 提示 - 传入当前出牌玩家手中牌数据及上家出的牌数据
        /// </summary>
        /// <param name="allcards">当前出牌的玩家手中的牌(整数类型，例如54张牌值为0-53)</param>
        /// <param name="upcards">上家上一次出的牌</param>
        /// <param name="outedCardType">上家出牌的牌型</param>
        /// <returns></returns>
        public static List<List<int>> Tips(List<int> allcards, List<int> upcards, int outedCardType)
        {
            //牌型依次为单、对、三、炸、三带一、三带二、单顺、双顺、三顺、飞机带二、王炸
            List<List<int>> tips = new List<List<int>>();
            // Maps each key to its raw cards in the order allcards lists them; builders read cards
            // by position [0], [1], [2], so the earliest cards of a rank in allcards are the ones
            // placed in hints.
            Dictionary<int, List<int>> cardsDict = new Dictionary<int, List<int>>();
            // Card count per key; builders test it for exact values (1, 2, 3, 4) to decide whether
            // a key counts as a lone card, a pair, a triple or a bomb in each step.
            Dictionary<int, int> cardsStat = new Dictionary<int, int>();
            // Distinct keys in first-seen order until the Sort after the loop.
            List<int> cardkeys = new List<int>();
            int cardkey = 0;
            int cardvalue;
            foreach (int tempkey in allcards)//统计出来，cardsDict为手上牌Key的列表的字典
            {
                //非王牌
                //按键值分类
                cardkey = tempkey % TALVARIOCardHelperVersion2.CARDKEYk + 1;
                /* 王牌判断 开始 */
                if (tempkey > 51)
                {
                    // Raw values above 51 keep their own value as key, so 52 and 53 sort above
                    // every rank that comes from 0–51.
                    cardkey = tempkey;
                }
                else
                {
                    // Raw 0–51 fold onto 1–13 by remainder: 2 gives 3, 15 gives 3, 25 gives 13, 26
                    // gives 1.
                    cardkey = tempkey % TALVARIOCardHelperVersion2.CARDKEYk + 1;//都不是的话就是其他牌
                }
                // Results 1 and 2 are lifted by CARDKEYk to 14 and 15: raw 0, 13, 26 and 39 end as
                // key 14 and raw 1, 14, 27 and 40 as key 15, making them the two highest ranks
                // below 52.
                if (cardkey < 3)
                {
                    cardkey += TALVARIOCardHelperVersion2.CARDKEYk;
                }
                /* 王牌判断 结束 */
                if (!cardsDict.ContainsKey(cardkey))
                {
                    // A key's first card creates all three entries together, so cardsDict,
                    // cardsStat and cardkeys hold the same key set.
                    cardsDict.Add(cardkey, new List<int>());
                    cardsStat.Add(cardkey, 0);
                    cardkeys.Add(cardkey);
                }
                // Every raw value is appended, so a value repeated in allcards is counted twice.
                cardsDict[cardkey].Add(tempkey);
                cardsStat[cardkey] += 1;
            }
            // Sorting is required: the run finders decide that a window of n keys is consecutive
            // by comparing cardKeys[i + n - 1] with cardKeys[i] + n - 1, which only holds for
            // distinct keys in ascending order. Builders also scan cardkeys in this order, so
            // within each step the lowest qualifying key is offered first.
            cardkeys.Sort();
            // cardvalue is the single key the previous group is judged by (its triple, its lowest
            // key and so on, per GetCardsValue). Builders offer a candidate only when its deciding
            // key is strictly greater, while bombs from GetAllZha are added without that test.
            cardvalue = TALVARIOCardHelperVersion2.GetCardsValue(upcards, outedCardType);
            // Logged at error level for diagnostics only; nothing is changed by the call.
            QDebug.LogError("上家出牌的牌力值:---->>  " + cardvalue.ToString());
            // Only types 1, 2, 3, 5, 6, 7, 8 and 10 get a builder; type 14 gets an explicit empty
            // list and any other number leaves tips as the empty list created above.
            switch (outedCardType)
            {
                // Type 1 is answered with single cards. A previous single of key 52 gives
                // cardvalue 52, so apart from bombs only a 53 can be offered.
                case 1: tips = TALVARIOCardHelperVersion2.GetDanTipBySort(cardsDict, cardsStat, cardkeys, cardvalue); break;
                case 2: tips = TALVARIOCardHelperVersion2.GetDuiTipBySort(cardsDict, cardsStat, cardkeys, cardvalue); break;
                case 3: tips = TALVARIOCardHelperVersion2.GetSanzhangTipBySort(cardsDict, cardsStat, cardkeys, cardvalue); break;
                case 5: tips = TALVARIOCardHelperVersion2.GetSanDai2TipBySort(cardsDict, cardsStat, cardkeys, cardvalue); break;
                // upcards.Count is passed as outcardcount so the straight builders keep only
                // candidates with the same number of cards as the previous play.
                case 6: tips = TALVARIOCardHelperVersion2.GetDanShunTipBySort(cardsDict, cardsStat, cardkeys, cardvalue, upcards.Count); break;
                case 7: tips = TALVARIOCardHelperVersion2.GetShuangShunTipBySort(cardsDict, cardsStat, cardkeys, cardvalue, upcards.Count); break;
                case 8: tips = TALVARIOCardHelperVersion2.GetSanShunTipBySort(cardsDict, cardsStat, cardkeys, cardvalue, upcards.Count); break;
                // For type 10 the count includes the kicker cards; GetFeijiDaiDuiTipBySort divides
                // it by 5 to get the number of triples in the plane.
                case 10: tips = TALVARIOCardHelperVersion2.GetFeijiDaiDuiTipBySort(cardsDict, cardsStat, cardkeys, cardvalue, upcards.Count); break;
                // Type 14 yields no candidates at all, not even bombs.
                case 14: tips = new List<List<int>>(); break;
            }
            // Candidates are serialised with LitJson's JsonMapper only for this log line.
            QDebug.LogError("提示内容：" + JsonMapper.ToJson(tips));
            return tips;
        }

        /// <summary>
        /// 获取整数牌值的牌绝对值玩法的Key值
        /// </summary>
        /// <param name="key">原始整数值</param>
        /// <returns></returns>
        public static int GetCardKey(int key)
        {
            // Reproduces the grouping loop's mapping for one raw value: 0 → 14, 1 → 15, 2 → 3, 25
            // → 13, 52 → 52. Builders call it on a candidate's first card to learn the candidate's
            // key.
            int cardkey = 0;
            //非王牌
            //按键值分类
            if (key > 51)
            {
                cardkey = key;
            }
            else
            {
                cardkey = key % TALVARIOCardHelperVersion2.CARDKEYk + 1;//都不是的话就是其他牌
            }
            if (cardkey < 3)
            {
                // Only remainders 1 and 2 are below 3 here; 52 and 53 skip this branch because
                // they are far above it.
                cardkey += TALVARIOCardHelperVersion2.CARDKEYk;
            }
            // Callers compare the result with cardvalue to check a candidate's lowest key, and
            // with a triple's or four's key to reject kicker cards of the same rank.
            return cardkey;
        }

        /// <summary>
        /// 获取值
        /// </summary>
        /// <param name="allcards"></param>
        /// <param name="cardType"></param>
        /// <returns></returns>
        public static int GetCardsValue(List<int> allcards, int cardType)
        {
            // Stays 0 for type numbers without a case and when no key passes a case's count test;
            // 0 is below every key, so such a previous play is beaten by any candidate.
            int cardsValue = 0;
            // Only cardsStat and cardkeys feed the switch below; cardsDict receives an empty list
            // per key and no cards.
            Dictionary<int, List<int>> cardsDict = new Dictionary<int, List<int>>();
            Dictionary<int, int> cardsStat = new Dictionary<int, int>();
            List<int> cardkeys = new List<int>();
            int cardkey = 0;
            foreach (int tempkey in allcards)//统计出来，cardsDict为手上牌Key的列表的字典
            {
                //非王牌
                //按键值分类
                cardkey = tempkey % TALVARIOCardHelperVersion2.CARDKEYk + 1;
                if (tempkey > 51)
                {
                    cardkey = tempkey;
                }
                else
                {
                    cardkey = tempkey % TALVARIOCardHelperVersion2.CARDKEYk + 1;//都不是的话就是其他牌
                }
                if (cardkey < 3)
                {
                    cardkey += TALVARIOCardHelperVersion2.CARDKEYk;
                }
                if (!cardsDict.ContainsKey(cardkey))
                {
                    cardsDict.Add(cardkey, new List<int>());
                    cardsStat.Add(cardkey, 0);
                    cardkeys.Add(cardkey);
                }
                // Counts per key are all the switch needs; for example raw 2, 15, 28 and 7 give
                // counts {3: 3, 8: 1}.
                cardsStat[cardkey] += 1;
            }
            // Sorted for the Min call below; the dictionary scans in the other cases enumerate
            // cardsStat, not this list.
            cardkeys.Sort();
            switch (cardType)
            {
                case 1:
                case 2:
                case 3:
                case 13://单牌、对牌、三张
                    // A single, a pair or a triple holds one key, so the first key enumerated is
                    // the value: a pair of raw 5 and 18 gives keys 6 and 6, value 6. An empty
                    // allcards leaves 0.
                    foreach (int key in cardsStat.Keys)
                    {
                        cardsValue = key;
                        break;
                    }
                    break;
                case 4:
                case 5://三条的牌值
                    // The key with exactly three cards wins over the kicker: raw 2, 15, 28 plus 7
                    // give keys 3, 3, 3 and 8, value 3. A group with no three-card key gives 0.
                    foreach (int key in cardsStat.Keys)
                    {
                        if (cardsStat[key] == 3)
                        {
                            cardsValue = key;
                            break;
                        }
                    }
                    break;
                case 6:
                case 7:
                case 8://顺子、双顺、三顺
                    // Lowest key of the run: keys 4..8 give 4, and the straight builders then
                    // require a candidate's lowest key above 4. Min throws on an empty list, so
                    // these types need a non-empty allcards.
                    cardsValue = cardkeys.Min();
                    break;
                case 9:
                case 10://飞机
                    // First key with exactly three cards in cardsStat's enumeration; kicker keys
                    // with one or two cards are skipped, and a key holding four cards is not taken
                    // as a triple here.
                    foreach (int key in cardsStat.Keys)
                    {
                        if (cardsStat[key] == 3)//碰到第一个三条就退出
                        {
                            cardsValue = key;
                            break;
                        }
                    }
                    break;
                case 11:
                case 12://炸弹、四带一
                    // Needs a key with exactly four cards; a group of five or more cards of one
                    // key finds none and leaves 0.
                    foreach (int key in cardsStat.Keys)
                    {
                        if (cardsStat[key] == 4)
                        {
                            cardsValue = key;
                            break;
                        }
                    }
                    break;
                case 14://王炸就是最大的值
                    // Fixed at CARDKEYA (14) instead of being read from the cards.
                    cardsValue = TALVARIOCardHelperVersion2.CARDKEYA;
                    break;
                default:
                    break;
            }
            return cardsValue;
        }

        /// <summary>
        /// 查找合理顺子，顺子中不能有2，传入顺子的key列表，和手牌的字典类型，输出，顺子的列表和炸弹牌的列表。
        /// </summary>
        /// <param name="hlszkeys"></param>
        /// <param name="cardsStat"></param>
        /// <returns></returns>
        public static List<List<int>> GetShunziKeyList(List<int> hlszkeys, Dictionary<int, int> cardsStat, out List<bool> zhaStateList)
        {
            // Each inner list holds keys, not raw cards, unlike the lists GetHeliShunziKeys
            // returns.
            List<List<int>> hlszs = new List<List<int>>();//合理的顺子列表
            zhaStateList = new List<bool>();//顺子的炸弹状态
            // -2 can never equal a key minus one, and the i != 0 test below already keeps the
            // first key from closing a run.
            int keyprevious = -2;//上一位key
            List<int> newhlsz = new List<int>();//创建新顺子
            for (int i = 0; i < hlszkeys.Count; i++)
            {
                int hlszkey = hlszkeys[i];//index+3 K值，从3开始，3，4，5……
                // A run closes when a key is not exactly one more than the key before it in list
                // order; the list is taken as given, not sorted. Example:
                // [3,4,5,6,7,10,11,12,13,14] gives [3..7] and [10..14].
                if (i != 0 && hlszkey != keyprevious + 1)//从索引1开始
                {
                    hlszs.Add(newhlsz);//添加顺子到顺子列表
                    newhlsz = new List<int>();//清空顺子准备新的顺子
                }
                if (newhlsz != null)
                {
                    newhlsz.Add(hlszkey);
                    keyprevious = hlszkey;
                }
                // The open run is stored after the last key; an empty hlszkeys stores nothing and
                // the flag list below stays empty.
                if (i == hlszkeys.Count - 1)
                {
                    hlszs.Add(newhlsz);
                }
            }
            //循环，制作出炸弹状态
            for (int i = 0; i < hlszs.Count; i++)//这里开始计算炸弹状态
            {
                // Flags are index-aligned with the runs: entry i turns true when run i holds any
                // key with four or more cards in cardsStat.
                zhaStateList.Add(false);
                foreach (int key in hlszs[i])
                {
                    // cardsStat must contain every key in hlszkeys or the indexer throws; callers
                    // pass the same hand the keys were found in.
                    if (cardsStat[key] >= 4)//如果顺子中存在大于等于4的key，被打成炸弹状态
                    {
                        zhaStateList[i] = true;
                    }
                }
            }
            // Callers read zhaStateList[s] together with hlszs2[s], so both lists keep the same
            // length and order.
            return hlszs;
        }

        /// <summary>
        /// 查找合理顺子，顺子中不能有2
        /// </summary>
        /// <param name="cardKeys">手上牌Key的列表</param>
        /// <param name="cardsDict">手上牌Key的列表的字典</param>
        /// <param name="hlszkeys">输出，合理的顺子的列表，每位为整数key</param>
        /// <param name="bhlsz">输出，不合理的顺子的列表，每位为整数Key</param>
        /// <param name="cardvalue">牌值</param>
        /// <returns></returns>
        public static List<List<int>> GetHeliShunziKeys(List<int> cardKeys, Dictionary<int, List<int>> cardsDict, out List<List<int>> bhlsz, out List<int> hlszkeys, int cardvalue = 0)
        {
            // Each accepted straight as raw cards, one per key, lowest key first.
            List<List<int>> hlsz = new List<List<int>>();//合理的顺子列表
            int minhlsz = -1;//最小的合理的牌
            int hlszcount = -1;//合理的数量
            // Windows that are consecutive and end at or below CARDKEYA but hold too few lone
            // cards.
            bhlsz = new List<List<int>>();//不合理的顺子列表字典
            // Keys of every accepted straight, each once, in the order they were first accepted.
            hlszkeys = new List<int>();//合理的顺子的列表，每位为整数key
            // Lengths run from the number of distinct keys down to 5, and every start is tried for
            // each length, so overlapping windows all come back: keys 3..9 that each pass the
            // lone-card test give one window of 7, two of 6 and three of 5.
            for (int cardscount = cardKeys.Count; cardscount >= 5; cardscount--)//循环从大于等于5的数量开始，含1小于5的单牌可组成顺子
            {
                // With the default cardvalue 0 this cannot fire, since at most 15 distinct keys
                // exist (3..15, 52, 53) and 0 + 15 - 1 = 14. A larger cardvalue returns at the
                // first length that reaches 15, before any shorter length is tried and without the
                // log lines at the end.
                if (cardvalue + cardscount - 1 >= TALVARIOCardHelperVersion2.CARDKEYE)//顺子没有2，所以是E:14+
                {
                    return hlsz;
                }
                for (int keyindex = 0; keyindex < cardKeys.Count; keyindex++)
                {
                    // Only windows starting above cardvalue are considered; with 0 every start
                    // passes.
                    if (cardKeys[keyindex] > cardvalue)//顺子必须大于出牌中的最小牌值
                    {
                        // Keeps the window's last index inside cardKeys so the reads below stay in
                        // range.
                        if (keyindex + cardscount - 1 < cardKeys.Count)//最后的索引必须小于等于手牌数
                        {
                            //最后合理的key完全相同
                            if (cardKeys[keyindex + cardscount - 1] == cardKeys[keyindex] + cardscount - 1)
                            {
                                // Sorted distinct keys make last == first + n - 1 mean every key
                                // in between is held. The top must be at most CARDKEYA (14), so
                                // keys 15, 52 and 53 cannot enter a straight.
                                if (cardKeys[keyindex] + cardscount - 1 <= TALVARIOCardHelperVersion2.CARDKEYA)//顺子最大牌值是A：13
                                {
                                    // Half the window length rounded up: 5 → 3, 6 → 3, 7 → 4.
                                    int PianCount = Mathf.CeilToInt(cardscount / 2.0f);//这个顺子必须多于等于（顺子数量的一半）偏牌
                                    int temppiancount = 0;//多余的偏牌数量
                                    for (int tindex = keyindex; tindex < keyindex + cardscount; tindex++)
                                    {
                                        // A key counts as lone only with exactly one card; keys
                                        // with two, three or four cards in the window count
                                        // against acceptance.
                                        if (cardsDict[cardKeys[tindex]].Count == 1)//该牌只有1张
                                        {
                                            temppiancount++;
                                        }
                                    }
                                    // Example: keys 3..7 with counts 1,1,2,1,3 have 3 lone keys,
                                    // and 3 ≥ 3 accepts the window; counts 1,2,2,1,3 give 2 < 3
                                    // and the window goes to bhlsz.
                                    if (temppiancount >= PianCount)
                                    {
                                        /* 符合条件 开始*/
                                        minhlsz = cardKeys[keyindex];/*最小合理的牌*/
                                        hlszcount = cardscount;/*合理的数量*/
                                        List<int> thishlsz = new List<int>();
                                        for (int i = 0; i < hlszcount; i++)
                                        {
                                            // Takes the first card of each key, so overlapping
                                            // windows reuse the same raw cards.
                                            thishlsz.Add(cardsDict[minhlsz + i][0]);
                                            // hlszkeys gathers keys of accepted windows only;
                                            // builders use it to hold those keys back from cheap
                                            // single and pair hints.
                                            if (hlszkeys.IndexOf(cardKeys[keyindex] + i) == -1)//如果key不包含这个整数，则添加
                                            {
                                                hlszkeys.Add(cardKeys[keyindex] + i);
                                            }
                                        }
                                        hlsz.Add(thishlsz);
                                        /* 符合条件 结束*/
                                    }
                                    else
                                    {
                                        /* 不合理的顺子 开始 */
                                        minhlsz = cardKeys[keyindex];/*最小合理的牌*/
                                        hlszcount = cardscount;/*合理的数量*/
                                        List<int> tempbhlsz = new List<int>();
                                        for (int i = 0; i < hlszcount; i++)
                                        {
                                            tempbhlsz.Add(cardsDict[minhlsz + i][0]);
                                        }
                                        // Rejected windows keep their raw cards but add no keys to
                                        // hlszkeys; GetDanShunTipBySort offers them after bombs.
                                        bhlsz.Add(tempbhlsz);
                                        /* 不合理的顺子 结束 */
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // Both lists are logged at error level on the normal exit.
            QDebug.LogError("查找合理顺子：" + JsonMapper.ToJson(hlsz));
            QDebug.LogError("查找不合理顺子：" + JsonMapper.ToJson(bhlsz));
            return hlsz;
        }

        /// <summary>
        /// 查找连对列表（要求手牌除去2,除去大王和小王）
        /// </summary>
        /// <param name="cardKeys">手牌的key</param>
        /// <param name="ldkeys">输出，连对组成的key</param>
        /// <returns></returns>
        public static List<List<int>> GetLianduis(List<int> cardKeys, Dictionary<int, List<int>> cardsDict, Dictionary<int, int> cardsStat, out List<int> ldkeys)
        {
            // Every key that lies in at least one accepted pair run, each once.
            ldkeys = new List<int>();//组成连对的key
            List<int> hldkeys = new List<int>();//合理的连对牌列表
            List<List<int>> ld = new List<List<int>>();//组成连对的每个字典
            for (int keyindex = 0; keyindex < cardKeys.Count; keyindex++)
            {
                // Keys with two or more cards qualify, 52 and 53 excluded by value; hldkeys keeps
                // the ascending order of cardKeys.
                if (cardsStat[cardKeys[keyindex]] >= 2 && cardKeys[keyindex] != TALVARIOCardHelperVersion2.CARDKEYDW && cardKeys[keyindex] != TALVARIOCardHelperVersion2.CARDKEYXW)
                {
                    hldkeys.Add(cardKeys[keyindex]);
                }
            }
            for (int keyindex = 0; keyindex < hldkeys.Count; keyindex++)
            {
                // For each start, lengths from the number of candidate keys down to 3 are tried,
                // so shorter overlapping runs are listed too: keys 5, 6, 7, 8 held twice each give
                // [5..8] and [5..7] from 5 and [6..8] from 6.
                for (int cardscount = hldkeys.Count; cardscount >= 3; cardscount--)
                {
                    // The top key must be below CARDKEYE, so 15 cannot end a run; the index test
                    // keeps the window inside hldkeys.
                    if (hldkeys[keyindex] + cardscount - 1 < TALVARIOCardHelperVersion2.CARDKEYE && keyindex + cardscount - 1 < hldkeys.Count)
                    {
                        //最后合理的key完全相同
                        if (hldkeys[keyindex + cardscount - 1] == hldkeys[keyindex] + cardscount - 1)
                        {
                            List<int> thisld = new List<int>();//连对
                            for (int i = 0; i < cardscount; i++)
                            {
                                // Two cards per key in key order, so element [0] belongs to the
                                // lowest key; a key with three or four cards contributes only its
                                // first two.
                                thisld.Add(cardsDict[hldkeys[keyindex] + i][0]);
                                thisld.Add(cardsDict[hldkeys[keyindex] + i][1]);
                                // The builders use ldkeys to keep these keys out of plain pair and
                                // single hints until later steps.
                                if (ldkeys.IndexOf(hldkeys[keyindex] + i) == -1)//如果key不包含这个整数，则添加
                                {
                                    ldkeys.Add(hldkeys[keyindex] + i);
                                }
                            }
                            ld.Add(thisld);
                        }
                    }
                }
            }
            return ld;
        }

        /// <summary>
        /// 查找连对列表（要求手牌除去2,除去大王和小王）
        /// </summary>
        /// <param name="cardKeys">手牌的key</param>
        /// <returns></returns>
        public static List<List<int>> GetLianduisJust2(List<int> cardKeys, Dictionary<int, List<int>> cardsDict, Dictionary<int, int> cardsStat)
        {
            List<int> hldkeys = new List<int>();//合理的连对牌列表
            List<List<int>> ld = new List<List<int>>();//组成连对的每个字典
            for (int keyindex = 0; keyindex < cardKeys.Count; keyindex++)
            {
                // Exactly two cards: a key with three or more is left out, so it breaks the key
                // sequence and no run here splits a triple or a bomb.
                if (cardsStat[cardKeys[keyindex]] == 2 && cardKeys[keyindex] != TALVARIOCardHelperVersion2.CARDKEYDW && cardKeys[keyindex] != TALVARIOCardHelperVersion2.CARDKEYXW)
                {
                    hldkeys.Add(cardKeys[keyindex]);
                }
            }
            for (int keyindex = 0; keyindex < hldkeys.Count; keyindex++)
            {
                // Same windowing as GetLianduis, but no key list is returned.
                for (int cardscount = hldkeys.Count; cardscount >= 3; cardscount--)
                {
                    if (hldkeys[keyindex] + cardscount - 1 < TALVARIOCardHelperVersion2.CARDKEYE && keyindex + cardscount - 1 < hldkeys.Count)
                    {
                        //最后合理的key完全相同
                        if (hldkeys[keyindex + cardscount - 1] == hldkeys[keyindex] + cardscount - 1)
                        {
                            List<int> thisld = new List<int>();//连对
                            for (int i = 0; i < cardscount; i++)
                            {
                                thisld.Add(cardsDict[hldkeys[keyindex] + i][0]);
                                thisld.Add(cardsDict[hldkeys[keyindex] + i][1]);
                            }
                            ld.Add(thisld);
                        }
                    }
                }
            }
            return ld;
        }

        /// <summary>
        /// 查找连对列表（要求手牌除去2,除去大王和小王）
        /// </summary>
        /// <param name="cardKeys">手牌的key</param>
        /// <returns></returns>
        public static List<List<int>> GetLianduisInclude3(List<int> cardKeys, Dictionary<int, List<int>> cardsDict, Dictionary<int, int> cardsStat)
        {
            List<int> hldkeys = new List<int>();//合理的连对牌列表
            List<List<int>> ld = new List<List<int>>();//组成连对的每个字典
            for (int keyindex = 0; keyindex < cardKeys.Count; keyindex++)
            {
                // Keys with two or three cards; a key with four or more breaks the sequence, so no
                // run here touches a bomb.
                if (cardsStat[cardKeys[keyindex]] == 2 || cardsStat[cardKeys[keyindex]] == 3)
                {
                    if (cardKeys[keyindex] != TALVARIOCardHelperVersion2.CARDKEYDW && cardKeys[keyindex] != TALVARIOCardHelperVersion2.CARDKEYXW)
                    {
                        hldkeys.Add(cardKeys[keyindex]);
                    }
                }
            }
            for (int keyindex = 0; keyindex < hldkeys.Count; keyindex++)
            {
                for (int cardscount = hldkeys.Count; cardscount >= 3; cardscount--)
                {
                    if (hldkeys[keyindex] + cardscount - 1 < TALVARIOCardHelperVersion2.CARDKEYE && keyindex + cardscount - 1 < hldkeys.Count)
                    {
                        //最后合理的key完全相同
                        if (hldkeys[keyindex + cardscount - 1] == hldkeys[keyindex] + cardscount - 1)
                        {
                            List<int> thisld = new List<int>();//连对
                            bool includehavetree = false;//是否包括存在三条的key
                            for (int i = 0; i < cardscount; i++)
                            {
                                thisld.Add(cardsDict[hldkeys[keyindex] + i][0]);
                                thisld.Add(cardsDict[hldkeys[keyindex] + i][1]);
                                if (cardsDict[hldkeys[keyindex] + i].Count == 3)
                                {
                                    includehavetree = true;
                                }
                            }
                            // A run made only of two-card keys is dropped, so nothing here repeats
                            // a GetLianduisJust2 run, and each kept run splits at least one
                            // triple.
                            if (includehavetree)
                            {
                                ld.Add(thisld);
                            }
                        }
                    }
                }
            }
            return ld;
        }

        /// <summary>
        /// 查找连对列表（要求手牌除去2,除去大王和小王）
        /// </summary>
        /// <param name="cardKeys">手牌的key</param>
        /// <returns></returns>
        public static List<List<int>> GetLianduisInclude4(List<int> cardKeys, Dictionary<int, List<int>> cardsDict, Dictionary<int, int> cardsStat)
        {
            List<int> hldkeys = new List<int>();//合理的连对牌列表
            List<List<int>> ld = new List<List<int>>();//组成连对的每个字典
            for (int keyindex = 0; keyindex < cardKeys.Count; keyindex++)
            {
                // Any key with two or more cards, 52 and 53 excluded.
                if (cardsStat[cardKeys[keyindex]] >= 2 && cardKeys[keyindex] != TALVARIOCardHelperVersion2.CARDKEYDW && cardKeys[keyindex] != TALVARIOCardHelperVersion2.CARDKEYXW)
                {
                    hldkeys.Add(cardKeys[keyindex]);
                }
            }
            for (int keyindex = 0; keyindex < hldkeys.Count; keyindex++)
            {
                for (int cardscount = hldkeys.Count; cardscount >= 3; cardscount--)
                {
                    if (hldkeys[keyindex] + cardscount - 1 < TALVARIOCardHelperVersion2.CARDKEYE && keyindex + cardscount - 1 < hldkeys.Count)
                    {
                        //最后合理的key完全相同
                        if (hldkeys[keyindex + cardscount - 1] == hldkeys[keyindex] + cardscount - 1)
                        {
                            List<int> thisld = new List<int>();//连对
                            bool includehavetree = false;//是否包括存在四张的key
                            for (int i = 0; i < cardscount; i++)
                            {
                                thisld.Add(cardsDict[hldkeys[keyindex] + i][0]);
                                thisld.Add(cardsDict[hldkeys[keyindex] + i][1]);
                                // The count is read from cardsDict here; for hands grouped by the
                                // loops in this class it equals cardsStat.
                                if (cardsDict[hldkeys[keyindex] + i].Count >= 4)
                                {
                                    includehavetree = true;
                                }
                            }
                            // Kept only when some key holds four or more cards, so this list
                            // shares no run with GetLianduisJust2 or GetLianduisInclude3.
                            if (includehavetree)
                            {
                                ld.Add(thisld);
                            }
                        }
                    }
                }
            }
            return ld;
        }

        /// <summary>
        /// 查找飞机列表
        /// </summary>
        /// <param name="cardKeys">手牌的key</param>
        /// <param name="fjkeys">输出，飞机组成的key</param>
        /// <returns></returns>
        public static List<List<int>> GetFeijis(List<int> cardKeys, Dictionary<int, List<int>> cardsDict, Dictionary<int, int> cardsStat, out List<int> fjkeys)
        {
            // Keys of every accepted triple run, each once.
            fjkeys = new List<int>();//手牌的key
            List<int> hfjkeys = new List<int>();//合理的飞机牌列表
            List<List<int>> ld = new List<List<int>>();//组成飞机的每个字典
            for (int keyindex = 0; keyindex < cardKeys.Count; keyindex++)
            {
                // Keys with three or more cards; a window containing 52 or 53 would end at 52 or
                // above and fail the CARDKEYE bound below.
                if (cardsStat[cardKeys[keyindex]] >= 3)
                {
                    hfjkeys.Add(cardKeys[keyindex]);
                }
            }
            for (int keyindex = 0; keyindex < hfjkeys.Count; keyindex++)
            {
                // Runs of two or more keys, longest first for each start; each key gives three
                // cards, so two keys give six and three keys give nine.
                for (int cardscount = hfjkeys.Count; cardscount >= 2; cardscount--)
                {
                    if (hfjkeys[keyindex] + cardscount - 1 < TALVARIOCardHelperVersion2.CARDKEYE && keyindex + cardscount - 1 < hfjkeys.Count)
                    {
                        //最后合理的key完全相同
                        if (hfjkeys[keyindex + cardscount - 1] == hfjkeys[keyindex] + cardscount - 1)
                        {
                            List<int> thisfj = new List<int>();//飞机
                            for (int i = 0; i < cardscount; i++)
                            {
                                thisfj.Add(cardsDict[hfjkeys[keyindex] + i][0]);
                                thisfj.Add(cardsDict[hfjkeys[keyindex] + i][1]);
                                thisfj.Add(cardsDict[hfjkeys[keyindex] + i][2]);
                                // The builders use fjkeys to keep plane triples out of cheaper
                                // hints until the last steps.
                                if (fjkeys.IndexOf(hfjkeys[keyindex] + i) == -1)//如果key不包含这个整数，则添加
                                {
                                    fjkeys.Add(hfjkeys[keyindex] + i);
                                }
                            }
                            ld.Add(thisfj);
                        }
                    }
                }
            }
            return ld;
        }

        /// <summary>
        /// 查找飞机列表，只要三张的牌
        /// </summary>
        /// <param name="cardKeys"></param>
        /// <returns></returns>
        public static List<List<int>> GetFeijisJust3(List<int> cardKeys, Dictionary<int, List<int>> cardsDict, Dictionary<int, int> cardsStat)
        {
            List<int> hfjkeys = new List<int>();//合理的飞机牌列表
            List<List<int>> ld = new List<List<int>>();//组成飞机的每个字典
            for (int keyindex = 0; keyindex < cardKeys.Count; keyindex++)
            {
                // Exactly three cards: a four-card key breaks the sequence, so these runs split no
                // bomb.
                if (cardsStat[cardKeys[keyindex]] == 3)
                {
                    hfjkeys.Add(cardKeys[keyindex]);
                }
            }
            for (int keyindex = 0; keyindex < hfjkeys.Count; keyindex++)
            {
                for (int cardscount = hfjkeys.Count; cardscount >= 2; cardscount--)
                {
                    if (hfjkeys[keyindex] + cardscount - 1 < TALVARIOCardHelperVersion2.CARDKEYE && keyindex + cardscount - 1 < hfjkeys.Count)
                    {
                        //最后合理的key完全相同
                        if (hfjkeys[keyindex + cardscount - 1] == hfjkeys[keyindex] + cardscount - 1)
                        {
                            List<int> thisfj = new List<int>();//飞机
                            for (int i = 0; i < cardscount; i++)
                            {
                                thisfj.Add(cardsDict[hfjkeys[keyindex] + i][0]);
                                thisfj.Add(cardsDict[hfjkeys[keyindex] + i][1]);
                                thisfj.Add(cardsDict[hfjkeys[keyindex] + i][2]);
                            }
                            ld.Add(thisfj);
                        }
                    }
                }
            }
            return ld;
        }

        /// <summary>
        /// 查找飞机列表，有一张多重就可以多打
        /// </summary>
        /// <param name="cardKeys"></param>
        /// <param name="cardsDict"></param>
        /// <param name="cardsStat"></param>
        /// <returns></returns>
        public static List<List<int>> GetFeijisInclude4(List<int> cardKeys, Dictionary<int, List<int>> cardsDict, Dictionary<int, int> cardsStat)
        {
            List<int> hfjkeys = new List<int>();//合理的飞机牌列表
            List<List<int>> ld = new List<List<int>>();//组成飞机的每个字典
            for (int keyindex = 0; keyindex < cardKeys.Count; keyindex++)
            {
                // Any key with three or more cards qualifies here, so a bomb key can sit inside a
                // run.
                if (cardsStat[cardKeys[keyindex]] >= 3)
                {
                    hfjkeys.Add(cardKeys[keyindex]);
                }
            }
            for (int keyindex = 0; keyindex < hfjkeys.Count; keyindex++)
            {
                for (int cardscount = hfjkeys.Count; cardscount >= 2; cardscount--)
                {
                    if (hfjkeys[keyindex] + cardscount - 1 < TALVARIOCardHelperVersion2.CARDKEYE && keyindex + cardscount - 1 < hfjkeys.Count)
                    {
                        //最后合理的key完全相同
                        if (hfjkeys[keyindex + cardscount - 1] == hfjkeys[keyindex] + cardscount - 1)
                        {
                            List<int> thisld = new List<int>();//飞机
                            bool includehavetree = false;//是否包括存在三张多重的key
                            for (int i = 0; i < cardscount; i++)
                            {
                                thisld.Add(cardsDict[hfjkeys[keyindex] + i][0]);
                                thisld.Add(cardsDict[hfjkeys[keyindex] + i][1]);
                                thisld.Add(cardsDict[hfjkeys[keyindex] + i][2]);
                                if (cardsDict[hfjkeys[keyindex] + i].Count >= 4)
                                {
                                    includehavetree = true;
                                }
                            }
                            // Kept only with a key of four or more, so the list is disjoint from
                            // GetFeijisJust3's, which never contains such a key.
                            if (includehavetree)
                            {
                                ld.Add(thisld);
                            }
                        }
                    }
                }
            }
            return ld;
        }

        /// <summary>
        /// 获取某个key的牌数量，没有则为0
        /// </summary>
        /// <param name="cardsStat"></param>
        /// <returns></returns>
        private static int GetFeijiKeyNum(Dictionary<int, int> cardsStat, int key)
        {
            int count = 0;
            // Absent keys read as 0, which lets callers probe the keys just below and just above a
            // run without a ContainsKey check.
            if (cardsStat.ContainsKey(key))
            {
                count = cardsStat[key];
            }
            return count;
        }

        /// <summary>
        /// 增加候选数据
        /// </summary>
        /// <param name="addTo">增加到哪里</param>
        /// <param name="list"></param>
        public static List<List<int>> AddListToList(List<List<int>> addTo, List<int> list)
        {
            // Starts true so an empty addTo receives the list.
            bool isAdd = true;
            foreach (List<int> checkList in addTo)
            {
                // A list of another length cannot match, and the scan moves on.
                if (checkList.Count != list.Count)
                {
                    isAdd = true;
                }
                else
                {
                    isAdd = false;
                    bool isSame = true;//相同
                    // Compares index by index, so the same cards in another order count as
                    // different lists.
                    for (int j = 0; isSame && j < list.Count; j++)
                    {
                        if (checkList[j] != list[j])
                        {
                            isAdd = true;//有不同，肯定被添加
                            break;
                        }
                    }
                    // A full match stops the scan with isAdd false, so a later list cannot reset
                    // it.
                    if (!isAdd)//是相同，不用看下一个
                    {
                        break;
                    }
                }
            }
            if (isAdd)
            {
                // addTo itself is changed; the return value is the same instance.
                addTo.Add(list);
            }
            return addTo;
        }

        private static void AddIntNumToList(List<int> addTo, int intnum)
        {
            // Skips a card already present, so a key reached by two fallback passes is not added
            // twice; the caller's target count can then be missed.
            if (addTo.IndexOf(intnum) == -1)
            {
                addTo.Add(intnum);
            }
        }

        /// <summary>
        /// 排序型单张
        /// </summary>
        /// <param name="cardsDict"></param>
        /// <param name="cardsStat"></param>
        /// <param name="cardkeys"></param>
        /// <param name="cardvalue"></param>
        /// <returns></returns>
        public static List<List<int>> GetDanTipBySort(Dictionary<int, List<int>> cardsDict, Dictionary<int, int> cardsStat, List<int> cardkeys, int cardvalue)
        {
            // Candidates in priority order: lone cards, one of 52/53, free pairs, straight-run
            // cards, free triples, pair-run and plane cards, then bombs. A key with four or more
            // cards matches none of the count tests below, so it appears only whole, through
            // GetAllZha.
            List<List<int>> tips = new List<List<int>>();
            List<int> hlszkeys = new List<int>();//合理的顺子
            List<List<int>> bhlsz = new List<List<int>>();//不合理的顺子
            // The finders see the whole hand with the default cardvalue 0, so hlszkeys, ldkeys and
            // fjkeys describe its structures regardless of the key to beat.
            List<List<int>> hlszs = TALVARIOCardHelperVersion2.GetHeliShunziKeys(cardkeys, cardsDict, out bhlsz, out hlszkeys);
            List<bool> zhaStateList;//顺子的炸弹状态
            // Groups the accepted straight keys into runs and flags each run that holds a key with
            // four or more cards.
            List<List<int>> hlszs2 = TALVARIOCardHelperVersion2.GetShunziKeyList(hlszkeys, cardsStat, out zhaStateList);
            List<int> ldkeys = new List<int>();//组成连对的key
            List<List<int>> lds = TALVARIOCardHelperVersion2.GetLianduis(cardkeys, cardsDict, cardsStat, out ldkeys);
            List<int> fjkeys = new List<int>();//组成飞机的key
            List<List<int>> fjs = TALVARIOCardHelperVersion2.GetFeijis(cardkeys, cardsDict, cardsStat, out fjkeys);
            // True only when both 52 and 53 are held.
            bool checkWangFire = CheckWangFire(cardsStat);
            //开始判断1：找比上家单牌法2大的且牌值为1的
            foreach (int key in cardkeys)
            {
                // Step 1: lone cards above cardvalue, not 52 or 53, outside every accepted
                // straight. Each key is visited once, so a plain Add cannot duplicate.
                if (key > cardvalue
                    && key != TALVARIOCardHelperVersion2.CARDKEYXW
                    && key != TALVARIOCardHelperVersion2.CARDKEYDW
                    && (cardsStat[key] == 1) && hlszkeys.IndexOf(key) == -1)
                {
                    List<int> tip = new List<int>();
                    tip.Add(cardsDict[key][0]);
                    tips.Add(tip);
                }
            }
            //结束判断1
            //开始判断2：王炸是合理的，先拆王炸,除非王只有2个
            if (!checkWangFire)
            {
                // Step 2: with at most one of 52/53 held, that one is offered, 52 tried before 53;
                // when both are held neither is offered alone, and they reach the hints only as
                // GetAllZha's pair.
                List<int> tip = new List<int>();
                // The cardvalue test matters after a single 52: 52 > 52 fails, and the else branch
                // can still offer 53.
                if (TALVARIOCardHelperVersion2.CARDKEYXW > cardvalue && cardsStat.ContainsKey(CARDKEYXW) && cardsStat[CARDKEYXW] != 2)
                {
                    // The constant itself is the card, since for 52 and 53 raw value and key are
                    // equal.
                    tip.Add(CARDKEYXW);
                    tips.Add(tip);
                }
                else if (TALVARIOCardHelperVersion2.CARDKEYDW > cardvalue && cardsStat.ContainsKey(CARDKEYDW) && cardsStat[CARDKEYDW] != 2)
                {
                    tip.Add(CARDKEYDW);
                    tips.Add(tip);
                }
            }
            //结束判断2
            //开始判断3：找比上家单牌法2大的且牌值不为3的，且不为王,插入拆对子，拆顺子的行为
            foreach (int key in cardkeys)
            {
                // Step 3: one card from a two-card key outside pair runs and accepted straights.
                if (key > cardvalue
                    && cardsStat[key] == 2 //该牌有2张
                    && ldkeys.IndexOf(key) == -1//不在连对keys中
                     && hlszkeys.IndexOf(key) == -1)//不在core合理顺子中
                {
                    // Holding both 52 and 53 keeps those keys out of this step; they reach a count
                    // of 2 only if allcards repeats a value.
                    if (!checkWangFire || (key != TALVARIOCardHelperVersion2.CARDKEYDW && key != TALVARIOCardHelperVersion2.CARDKEYXW))//王差减：如果持有2个王，则不拆王
                    {
                        List<int> tip = new List<int>();
                        tip.Add(cardsDict[key][0]);
                        // From this step on AddListToList drops a card already offered by an
                        // earlier step.
                        AddListToList(tips, tip);
                    }
                }
            }
            // Step 4: keys in straight runs flagged true, taking one-card keys first, then
            // two-card, then three-card ones.
            for (int sc = 0; sc < 3; sc++)//查找单牌、对牌、三张、四张，花色有顺子参与
            {
                for (int s = 0; s < hlszs2.Count; s++)
                {
                    foreach (int key in hlszs2[s])
                    {
                        // zhaStateList[s] is read alongside hlszs2[s]; keys with four or more
                        // cards match no sc value here.
                        if (key > cardvalue && cardsStat[key] == sc + 1 && zhaStateList[s])//灵活查找，只有不是炸弹的顺子才灵活参与
                        {
                            List<int> tip = new List<int>();
                            tip.Add(cardsDict[key][0]);
                            AddListToList(tips, tip);
                        }
                    }
                }
            }
            foreach (int key in cardkeys)
            {
                // Step 5: one card from a triple outside pair runs, planes and accepted straights.
                if (key > cardvalue && cardsStat[key]==3 && ldkeys.IndexOf(key) == -1 && fjkeys.IndexOf(key) == -1 && hlszkeys.IndexOf(key) == -1)//加入拆炸弹，拆连对，拆飞机的行为//前提，三张，不参与其他
                {
                    List<int> tip = new List<int>();
                    tip.Add(cardsDict[key][0]);
                    AddListToList(tips, tip);
                }
            }
            // Step 6: runs flagged false, two-card keys before three-card keys, which breaks an
            // accepted straight.
            for (int sc = 0; sc < 2; sc++)//加入一般花色顺子拆开添加顺子
            {
                for (int s = 0; s < hlszs2.Count; s++)
                {
                    foreach (int key in hlszs2[s])
                    {
                        if (key > cardvalue && cardsStat[key] == sc + 2 && !zhaStateList[s])//不灵活查找，拆掉顺子
                        {
                            List<int> tip = new List<int>();
                            tip.Add(cardsDict[key][0]);
                            AddListToList(tips, tip);
                        }
                    }
                }
            }
            // Step 7: lone cards of runs flagged false.
            for (int s = 0; s < hlszs2.Count; s++)//处理1个的顺子，拆掉顺子
            {
                foreach (int key in hlszs2[s])
                {
                    if (key > cardvalue && cardsStat[key] == 1 && !zhaStateList[s])//不灵活查找，拆掉顺子
                    {
                        List<int> tip = new List<int>();
                        tip.Add(cardsDict[key][0]);
                        AddListToList(tips, tip);
                    }
                }
            }
            // Step 8: keys of pair runs, two-card keys first, then three-card ones in the next
            // loop.
            if (ldkeys.Count > 0)//加入拆连对的行为
            {
                foreach (int key in ldkeys)
                {
                    if (key > cardvalue && cardsStat[key] == 2)
                    {
                        List<int> tip = new List<int>();
                        tip.Add(cardsDict[key][0]);
                        AddListToList(tips, tip);
                    }
                }
                foreach (int key in ldkeys)
                {
                    if (key > cardvalue && cardsStat[key] == 3)
                    {
                        List<int> tip = new List<int>();
                        tip.Add(cardsDict[key][0]);
                        AddListToList(tips, tip);
                    }
                }
            }
            // Step 9: triples that belong to a plane.
            if (fjkeys.Count > 0)//加入拆飞机行为
            {
                foreach (int key in cardkeys)
                {
                    if (key > cardvalue && cardsStat[key] == 3 && fjkeys.IndexOf(key) != -1)//加入拆飞机行为
                    {
                        List<int> tip = new List<int>();
                        tip.Add(cardsDict[key][0]);
                        AddListToList(tips, tip);
                    }
                }
            }
            // Bombs last, by plain Add. With an empty upcards GetAllZha returns each four-or-more
            // key, each run of consecutive bomb keys below 15 with equal counts, and the 52+53
            // pair, weakest first.
            List<List<int>> zhatips = GetAllZha(cardkeys, cardsDict, cardsStat, new List<int>());
            foreach (List<int> lt in zhatips)
            {
                tips.Add(lt);
            }
            return tips;
        }

        /// <summary>
        /// 排序型对牌
        /// </summary>
        /// <param name="cardsDict"></param>
        /// <param name="cardsStat"></param>
        /// <param name="cardkeys"></param>
        /// <param name="cardvalue"></param>
        /// <returns></returns>
        public static List<List<int>> GetDuiTipBySort(Dictionary<int, List<int>> cardsDict, Dictionary<int, int> cardsStat, List<int> cardkeys, int cardvalue)
        {
            // Pairs in priority order: free pairs, pairs in straight runs, pairs taken from
            // triples, pair-run and plane keys, then bombs; each candidate is the first two cards
            // of one key. 52 and 53 are separate keys, so one of each does not make a pair here.
            List<List<int>> tips = new List<List<int>>();
            List<int> hlszkeys = new List<int>();//合理的顺子
            List<List<int>> bhlsz = new List<List<int>>();//不合理的顺子
            List<List<int>> hlszs = TALVARIOCardHelperVersion2.GetHeliShunziKeys(cardkeys, cardsDict, out bhlsz, out hlszkeys);
            List<bool> zhaStateList;//顺子的炸弹状态
            List<List<int>> hlszs2 = TALVARIOCardHelperVersion2.GetShunziKeyList(hlszkeys, cardsStat, out zhaStateList);
            List<int> ldkeys = new List<int>();//组成连对的key
            List<List<int>> lds = TALVARIOCardHelperVersion2.GetLianduis(cardkeys, cardsDict, cardsStat, out ldkeys);
            List<int> fjkeys = new List<int>();//组成飞机的key
            List<List<int>> fjs = TALVARIOCardHelperVersion2.GetFeijis(cardkeys, cardsDict, cardsStat, out fjkeys);
            // True only when both 52 and 53 are held.
            bool checkWangFire = CheckWangFire(cardsStat);
            //开始判断1：找比上家对牌法2大的且牌值为2的
            foreach (int key in cardkeys)
            {
                // Step 1: two-card keys above cardvalue outside pair runs and accepted straights;
                // each key once, so plain Add is enough.
                if (key > cardvalue
                    && cardsStat[key] == 2 //该牌有2张
                    && ldkeys.IndexOf(key) == -1//不在连对keys中
                     && hlszkeys.IndexOf(key) == -1)//不在core合理顺中
                {
                    // With both 52 and 53 held their keys are skipped; either reaches a count of 2
                    // only if allcards repeats a value.
                    if (!checkWangFire || (key != TALVARIOCardHelperVersion2.CARDKEYDW && key != TALVARIOCardHelperVersion2.CARDKEYXW))//如果持有2个王，则不拆王对
                    {
                        List<int> tip = new List<int>();
                        tip.Add(cardsDict[key][0]);
                        tip.Add(cardsDict[key][1]);
                        tips.Add(tip);
                    }
                }
            }
            // Runs flagged true: two-card keys here, three-card keys of the same runs in the next
            // loop.
            for (int sc = 0; sc < hlszs2.Count; sc++)//查找对牌、三张、四张，花色顺子中////顺子
            {
                foreach (int key in hlszs2[sc])
                {
                    if (key > cardvalue && cardsStat[key] == 2 && zhaStateList[sc])//灵活查找，不要炸弹(查找对牌)
                    {
                        List<int> tip = new List<int>();
                        tip.Add(cardsDict[key][0]);
                        tip.Add(cardsDict[key][1]);
                        AddListToList(tips, tip);
                    }
                }
            }
            for (int sc = 0; sc < hlszs2.Count; sc++)//查找对牌、三张、四张，花色顺子中////顺子
            {
                foreach (int key in hlszs2[sc])
                {
                    // Three-card keys give their first two cards, leaving one behind.
                    if (key > cardvalue && cardsStat[key] == 3 && zhaStateList[sc])//灵活查找，不要炸弹(查找三张)
                    {
                        List<int> tip = new List<int>();
                        tip.Add(cardsDict[key][0]);
                        tip.Add(cardsDict[key][1]);
                        AddListToList(tips, tip);
                    }
                }
            }
            foreach (int key in cardkeys)
            {
                // Free triples outside pair runs, planes and accepted straights give two of their
                // cards.
                if (key > cardvalue && cardsStat[key] == 3 && ldkeys.IndexOf(key) == -1 && fjkeys.IndexOf(key) == -1 && hlszkeys.IndexOf(key) == -1)//加入拆炸弹，拆连对，拆飞机的行为
                {
                    List<int> tip = new List<int>();
                    tip.Add(cardsDict[key][0]);
                    tip.Add(cardsDict[key][1]);
                    AddListToList(tips, tip);
                }
            }
            for (int sc = 0; sc < hlszs2.Count; sc++)//查找对牌、三张、四张，花色顺子中
            {
                foreach (int key in hlszs2[sc])
                {
                    // Runs flagged false: three-card keys come before two-card keys, the reverse
                    // of the flagged-run order above.
                    if (key > cardvalue && cardsStat[key] == 3 && !zhaStateList[sc])//不灵活查找，拆掉顺子(查找三张)
                    {
                        //顺子里取三张数据
                        List<int> tip = new List<int>();
                        tip.Add(cardsDict[key][0]);
                        tip.Add(cardsDict[key][1]);
                        AddListToList(tips, tip);
                    }
                }
            }
            for (int sc = 0; sc < hlszs2.Count; sc++)//查找对牌、三张、四张，花色顺子中
            {
                foreach (int key in hlszs2[sc])
                {
                    // Two-card keys of runs flagged false, which breaks an accepted straight.
                    if (key > cardvalue && cardsStat[key] == 2 && !zhaStateList[sc])//不灵活查找，拆掉顺子(查找对牌)
                    {
                        //顺子里取对牌数据
                        List<int> tip = new List<int>();
                        tip.Add(cardsDict[key][0]);
                        tip.Add(cardsDict[key][1]);
                        AddListToList(tips, tip);
                    }
                }
            }
            //不完全对的行为  哪怕卡牌有1，也可以拆出对牌
            if (lds.Count > 0)//加入拆连对的行为
            {
                // Pair-run keys with two cards, then three-card ones in the next loop.
                foreach (int key in ldkeys)
                {
                    if (key > cardvalue && cardsStat[key] == 2)
                    {
                        List<int> tip = new List<int>();
                        tip.Add(cardsDict[key][0]);
                        tip.Add(cardsDict[key][1]);
                        AddListToList(tips, tip);
                    }
                }
                foreach (int key in ldkeys)
                {
                    if (key > cardvalue && cardsStat[key] == 3)
                    {
                        List<int> tip = new List<int>();
                        tip.Add(cardsDict[key][0]);
                        tip.Add(cardsDict[key][1]);
                        AddListToList(tips, tip);
                    }
                }
            }
            // Plane triples give two of their three cards.
            if (fjs.Count > 0)//加入拆飞机行为
            {
                foreach (int key in fjkeys)
                {
                    if (key > cardvalue && cardsStat[key] == 3)
                    {
                        List<int> tip = new List<int>();
                        tip.Add(cardsDict[key][0]);
                        tip.Add(cardsDict[key][1]);
                        AddListToList(tips, tip);
                    }
                }
            }
            // Bombs appended last, not filtered by cardvalue and not checked against earlier
            // hints.
            List<List<int>> zhatips = GetAllZha(cardkeys, cardsDict, cardsStat, new List<int>());
            foreach (List<int> lt in zhatips)
            {
                tips.Add(lt);
            }
            return tips;

        }

        /// <summary>
        /// 排序型三张
        /// </summary>
        /// <param name="cardsDict"></param>
        /// <param name="cardsStat"></param>
        /// <param name="cardkeys"></param>
        /// <param name="cardvalue"></param>
        /// <returns></returns>
        public static List<List<int>> GetSanzhangTipBySort(Dictionary<int, List<int>> cardsDict, Dictionary<int, int> cardsStat, List<int> cardkeys, int cardvalue)
        {
            // Triples above cardvalue first, then bombs, then triples cut from bombs.
            List<List<int>> tips = new List<List<int>>();
            List<int> hlszkeys = new List<int>();//合理的顺子
            List<List<int>> bhlsz = new List<List<int>>();//不合理的顺子
            List<List<int>> hlszs = TALVARIOCardHelperVersion2.GetHeliShunziKeys(cardkeys, cardsDict, out bhlsz, out hlszkeys);
            List<int> ldkeys = new List<int>();//组成连对的key
            List<List<int>> lds = TALVARIOCardHelperVersion2.GetLianduis(cardkeys, cardsDict, cardsStat, out ldkeys);
            List<int> fjkeys = new List<int>();//组成飞机的key
            List<List<int>> fjs = TALVARIOCardHelperVersion2.GetFeijis(cardkeys, cardsDict, cardsStat, out fjkeys);
            foreach (int key in cardkeys)
            {
                // Every three-card key above cardvalue, ascending, as its first three cards;
                // straights, pair runs and planes are not consulted for this step.
                if (key > cardvalue && cardsStat[key] == 3)
                {
                    List<int> tip = new List<int>();
                    tip.Add(cardsDict[key][0]);
                    tip.Add(cardsDict[key][1]);
                    tip.Add(cardsDict[key][2]);
                    tips.Add(tip);
                }
            }
            // Bombs precede the split triples, so breaking a bomb into a triple is the last offer.
            List<List<int>> zhatips = GetAllZha(cardkeys, cardsDict, cardsStat, new List<int>());
            foreach (List<int> lt in zhatips)
            {
                tips.Add(lt);
            }
            //三带不完全炸弹
            foreach (int key in cardkeys)
            {
                // Keys with four or more give their first three cards; AddListToList keeps a
                // repeat out.
                if (cardsStat[key] >= 4 && key > cardvalue)
                {
                    List<int> tip = new List<int>();
                    tip.Add(cardsDict[key][0]);
                    tip.Add(cardsDict[key][1]);
                    tip.Add(cardsDict[key][2]);
                    AddListToList(tips, tip);
                }
            }
            return tips;
        }

        /// <summary>
        /// 三带二的对牌
        /// </summary>
        /// <param name="_cardsDict"></param>
        /// <param name="_cardsStat"></param>
        /// <param name="_cardkeys"></param>
        /// <param name="_exceptCard"></param>
        /// <returns>返回对应的牌</returns>
        public static List<int> choiceDuiForSandai(Dictionary<int, List<int>> _cardsDict, Dictionary<int, int> _cardsStat, List<int> _cardkeys, int _exceptCard)
        {
            // Two kicker cards, one pair, are wanted.
            int count = 2;
            List<int> outInts = new List<int>();
            // The removal below is done on what GameUtils.Clone returns rather than on the
            // parameters.
            Dictionary<int, List<int>> cardsDict = GameUtils.Clone(_cardsDict);
            Dictionary<int, int> cardsStat = GameUtils.Clone(_cardsStat);
            List<int> cardkeys = GameUtils.Clone(_cardkeys);
            //开始将其余的卡片重新整理
            if (cardsStat[_exceptCard] < 3)
            {
                // Fewer than three cards of _exceptCard gives an empty list; a key absent from
                // cardsStat throws at the test above instead.
                return outInts;
            }
            // The triple's cards leave the working hand before structures are recomputed: a
            // four-card key keeps one card and then counts as lone.
            cardsStat[_exceptCard] -= 3;
            if (cardsStat[_exceptCard] == 0)
            {
                // Both removals keep the run finders from treating a key with no cards as held:
                // left in cardkeys it could fill a straight window, whose cardsDict reads would
                // then fail.
                cardsDict.Remove(_exceptCard);
                cardkeys.Remove(_exceptCard);
            }
            else
            {
                // RemoveRange(0, 3) drops the first three cards, the same three the caller places
                // in the triple.
                cardsDict[_exceptCard].RemoveRange(0, 3);
            }
            //结束将其余的卡片重新整理
            List<int> hlszkeys = new List<int>();//合理的顺子
            List<List<int>> bhlsz = new List<List<int>>();//不合理的顺子
            // Structures now describe the remainder, so taking the triple out can create or end
            // straights and runs.
            List<List<int>> hlszs = TALVARIOCardHelperVersion2.GetHeliShunziKeys(cardkeys, cardsDict, out bhlsz, out hlszkeys);
            List<bool> zhaStateList;//顺子的炸弹状态
            List<List<int>> hlszs2 = TALVARIOCardHelperVersion2.GetShunziKeyList(hlszkeys, cardsStat, out zhaStateList);
            List<int> ldkeys = new List<int>();//组成连对的key
            List<List<int>> lds = TALVARIOCardHelperVersion2.GetLianduis(cardkeys, cardsDict, cardsStat, out ldkeys);
            List<int> fjkeys = new List<int>();//组成飞机的key
            List<List<int>> fjs = TALVARIOCardHelperVersion2.GetFeijis(cardkeys, cardsDict, cardsStat, out fjkeys);
            //开始判断2：找对牌
            foreach (int key in cardkeys)
            {
                // Step 1: a free pair, a two-card key outside pair runs and accepted straights;
                // the count is checked after each key so the scan stops once a pair is in.
                if (key != _exceptCard
                    && cardsStat[key] == 2 //该牌有2张
                    && ldkeys.IndexOf(key) == -1//不在连对keys中
                     && hlszkeys.IndexOf(key) == -1)//不在core合理顺中
                {
                    // Each pass adds the two cards of one key together, so the list either stays
                    // empty or reaches exactly two.
                    AddIntNumToList(outInts, cardsDict[key][0]);
                    AddIntNumToList(outInts, cardsDict[key][1]);
                }
                if (outInts.Count == count)
                {
                    break;
                }
            }
            //结束判断2
            //开始判断3：找姿势不好的对牌 先单张查找
            if (outInts.Count < count)
            {
                //先找对
                for (int sc = 0; sc < hlszs2.Count; sc++)//判断找连对的子
                {
                    foreach (int key in hlszs2[sc])
                    {
                        if (outInts.Count == count)
                        {
                            break;
                        }
                        // Pairs of straight runs flagged true.
                        if (key != _exceptCard && cardsStat[key] == 2 && zhaStateList[sc])//灵活查找，不要炸弹
                        {
                            AddIntNumToList(outInts, cardsDict[key][0]);
                            AddIntNumToList(outInts, cardsDict[key][1]);
                        }
                    }
                }
            }
            if (outInts.Count < count)
            {
                for (int sc = 0; sc < hlszs2.Count; sc++)//加入拆炸弹行为
                {
                    foreach (int key in hlszs2[sc])
                    {
                        if (outInts.Count == count)
                        {
                            break;
                        }
                        // Two cards from three-card keys in runs flagged true.
                        if (key != _exceptCard && cardsStat[key] == 3 && zhaStateList[sc])//灵活查找，不要炸弹
                        {
                            AddIntNumToList(outInts, cardsDict[key][0]);
                            AddIntNumToList(outInts, cardsDict[key][1]);
                        }
                    }
                }
            }
            if (outInts.Count < count)
            {
                foreach (int key in cardkeys)
                {
                    if (outInts.Count == count)
                    {
                        break;
                    }
                    // Two cards from a free triple.
                    if (key != _exceptCard && cardsStat[key] == 3 && ldkeys.IndexOf(key) == -1 && fjkeys.IndexOf(key) == -1 && hlszkeys.IndexOf(key) == -1)//加入拆炸弹行为
                    {
                        AddIntNumToList(outInts, cardsDict[key][0]);
                        AddIntNumToList(outInts, cardsDict[key][1]);
                    }
                }
            }
            if (outInts.Count < count)
            {
                for (int sc = 0; sc < hlszs2.Count; sc++)//查找对牌、三张、四张，花色顺子中
                {
                    foreach (int key in hlszs2[sc])
                    {
                        if (outInts.Count == count)
                        {
                            break;
                        }
                        // This pass and the next do not test _exceptCard; its remainder qualifies
                        // only with two or three cards left, and GetSanDai2TipBySort compares keys
                        // to reject that case.
                        if (cardsStat[key] == 3 && !zhaStateList[sc])//不灵活查找，拆掉顺子(查找三张)
                        {
                            //顺子里取三张数据
                            AddIntNumToList(outInts, cardsDict[key][0]);
                            AddIntNumToList(outInts, cardsDict[key][1]);
                        }
                    }
                }
            }
            if (outInts.Count < count)
            {
                for (int sc = 0; sc < hlszs2.Count; sc++)//查找对牌、三张、四张，花色顺子中
                {
                    foreach (int key in hlszs2[sc])
                    {
                        if (outInts.Count == count)
                        {
                            break;
                        }
                        // Two-card keys of runs flagged false.
                        if (cardsStat[key] == 2 && !zhaStateList[sc])//不灵活查找，拆掉顺子(查找对牌)
                        {
                            //顺子里取对牌数据
                            AddIntNumToList(outInts, cardsDict[key][0]);
                            AddIntNumToList(outInts, cardsDict[key][1]);
                        }
                    }
                }
            }
            //不完全对的行为  哪怕卡牌有1，也可以拆出对牌
            if (outInts.Count < count)
            {
                // Pair-run keys with two cards, then three-card ones in the next pass.
                foreach (int key in ldkeys)
                {
                    if (key != _exceptCard && cardsStat[key] == 2)
                    {
                        AddIntNumToList(outInts, cardsDict[key][0]);
                        AddIntNumToList(outInts, cardsDict[key][1]);
                    }
                    if (outInts.Count == count)
                    {
                        break;
                    }
                }
            }
            if (outInts.Count < count)
            {
                foreach (int key in ldkeys)
                {
                    if (key != _exceptCard && cardsStat[key] == 3)
                    {
                        AddIntNumToList(outInts, cardsDict[key][0]);
                        AddIntNumToList(outInts, cardsDict[key][1]);
                    }
                    if (outInts.Count == count)
                    {
                        break;
                    }
                }
            }
            // Last resort: two cards of a plane triple; when nothing qualifies the list comes back
            // empty.
            if (outInts.Count < count && fjs.Count > 0)
            {
                foreach (int key in fjkeys)
                {
                    if (key != _exceptCard && cardsStat[key] == 3)
                    {
                        AddIntNumToList(outInts, cardsDict[key][0]);
                        AddIntNumToList(outInts, cardsDict[key][1]);
                    }
                    if (outInts.Count == count)
                    {
                        break;
                    }
                }
            }
            //结束判断3
            return outInts;
        }

        /// <summary>
        /// 三带一
        /// </summary>
        /// <param name="cardsDict"></param>
        /// <param name="cardsStat"></param>
        /// <param name="cardkeys"></param>
        /// <param name="cardvalue"></param>
        /// <returns></returns>
        public static List<List<int>> GetSanDai1TipBySort(Dictionary<int, List<int>> cardsDict, Dictionary<int, int> cardsStat, List<int> cardkeys, int cardvalue)
        {
            // Triple plus one card, tried in the order: plain triple with kicker, bombs, a triple
            // with a card from a four-card key or 52, then triples cut from four-card keys.
            List<List<int>> tips = new List<List<int>>();
            List<int> tip = new List<int>();
            // Whole-hand test for holding both 52 and 53.
            bool checkWangFire = CheckWangFire(cardsStat);
            foreach (int key in cardkeys)
            {
                // Exactly three cards of a key above cardvalue.
                if (key > cardvalue && cardsStat[key] == 3)
                {
                    // Returns one card or none; the loop adds one hint per returned card.
                    List<int> tip2 = choiceDanzhangForSandai(cardsDict, cardsStat, cardkeys, key);
                    foreach (int tipk in tip2)//添加3带有牌值
                    {
                        // A kicker of the triple's own key is not used.
                        if (key != TALVARIOCardHelperVersion2.GetCardKey(tipk))//添加3带有牌值
                        {
                            List<int> tipAdd = new List<int>();
                            tipAdd.Add(cardsDict[key][0]);
                            tipAdd.Add(cardsDict[key][1]);
                            tipAdd.Add(cardsDict[key][2]);
                            tipAdd.Add(tipk);
                            tips.Add(tipAdd);
                        }
                    }
                }
            }
            // Records, before bombs are appended, whether any plain triple with kicker was found;
            // the fallbacks below run only when none was.
            bool checkCanUse = tips.Count == 0;//检查配三带一 最后才出来|||1
            List<List<int>> zhatips = GetAllZha(cardkeys, cardsDict, cardsStat, new List<int>());
            foreach (List<int> lt in zhatips)
            {
                tips.Add(lt);
            }
            if (checkCanUse)//检查配三带一 最后才出来||2
            {
                bool checkCanUse2 = true;//王差减， 拆炸弹+三张行为 有王则不能添加，有一弹张一样可添加，没有王炸则可添加
                // Fallback: every triple above cardvalue combined with the first card of every
                // other key that holds exactly four.
                foreach (int key in cardkeys)
                {
                    if (key > cardvalue && cardsStat[key] == 3)
                    {
                        foreach (int key2 in cardkeys)
                        {
                            if (key != key2 && cardsStat[key2] == 4)
                            {
                                List<int> tipAdd = new List<int>();
                                tipAdd.Add(cardsDict[key][0]);
                                tipAdd.Add(cardsDict[key][1]);
                                tipAdd.Add(cardsDict[key][2]);
                                tipAdd.Add(cardsDict[key2][0]);
                                tips.Add(tipAdd);
                                // Any such combination blocks the 52 fallback below.
                                checkCanUse2 = false;
                            }
                        }
                    }
                }
                // With no four-card donor and both 52 and 53 held, each triple above cardvalue
                // takes 52 as its kicker.
                if (checkCanUse2 && checkWangFire)//3+王炸
                {
                    foreach (int key in cardkeys)
                    {
                        if (key > cardvalue && cardsStat[key] == 3)
                        {
                            List<int> tipAdd = new List<int>();
                            tipAdd.Add(cardsDict[key][0]);
                            tipAdd.Add(cardsDict[key][1]);
                            tipAdd.Add(cardsDict[key][2]);
                            tipAdd.Add(TALVARIOCardHelperVersion2.CARDKEYXW);
                            tips.Add(tipAdd);
                        }
                    }
                }
            }
            foreach (int key in cardkeys)//3带不完全炸弹
            {
                // Three cards cut from a four-card key above cardvalue.
                if (cardsStat[key] == 4 && key > cardvalue)
                {
                    // The helper sees this key with one card left and skips it as _exceptCard, so
                    // the kicker comes from another key.
                    List<int> tip2 = choiceDanzhangForSandai(cardsDict, cardsStat, cardkeys, key);
                    foreach (int tipk in tip2)//添加3带有牌值
                    {
                        if (key!= TALVARIOCardHelperVersion2.GetCardKey(tipk))//添加3带有牌值
                        {
                            List<int> tipAdd = new List<int>();
                            tipAdd.Add(cardsDict[key][0]);
                            tipAdd.Add(cardsDict[key][1]);
                            tipAdd.Add(cardsDict[key][2]);
                            tipAdd.Add(tipk);
                            tips.Add(tipAdd);
                        }
                    }
                }
            }
            return tips;
        }

        /// <summary>
        /// 三带一单张
        /// </summary>
        /// <param name="_cardsDict"></param>
        /// <param name="_cardsStat"></param>
        /// <param name="_cardkeys"></param>
        /// <param name="_exceptCard"></param>
        /// <returns></returns>
        public static List<int> choiceDanzhangForSandai(Dictionary<int, List<int>> _cardsDict, Dictionary<int, int> _cardsStat, List<int> _cardkeys, int _exceptCard)
        {
            // Holds at most one card: each step returns on its first match.
            List<int> outInts = new List<int>();
            Dictionary<int, List<int>> cardsDict = GameUtils.Clone(_cardsDict);
            Dictionary<int, int> cardsStat = GameUtils.Clone(_cardsStat);
            List<int> cardkeys = GameUtils.Clone(_cardkeys);
            //开始将其余的卡片重新整理
            if (cardsStat[_exceptCard] < 3)
            {
                return outInts;
            }
            // The triple leaves the working hand first, as in choiceDuiForSandai; a four-card key
            // keeps one card.
            cardsStat[_exceptCard] -= 3;
            if (cardsStat[_exceptCard] == 0)
            {
                cardsDict.Remove(_exceptCard);
                // Removing a zero-count key keeps it out of straight windows, whose cardsDict
                // reads would otherwise fail.
                cardkeys.Remove(_exceptCard);
            }
            else
            {
                cardsDict[_exceptCard].RemoveRange(0, 3);
            }
            //结束将其余的卡片重新整理
            List<int> hlszkeys = new List<int>();//合理的顺子
            List<List<int>> bhlsz = new List<List<int>>();//不合理的顺子
            List<List<int>> hlszs = TALVARIOCardHelperVersion2.GetHeliShunziKeys(cardkeys, cardsDict, out bhlsz, out hlszkeys);
            List<bool> zhaStateList;//顺子的炸弹状态
            List<List<int>> hlszs2 = TALVARIOCardHelperVersion2.GetShunziKeyList(hlszkeys, cardsStat, out zhaStateList);
            List<int> ldkeys = new List<int>();//组成连对的key
            List<List<int>> lds = TALVARIOCardHelperVersion2.GetLianduis(cardkeys, cardsDict, cardsStat, out ldkeys);
            List<int> fjkeys = new List<int>();//组成飞机的key
            List<List<int>> fjs = TALVARIOCardHelperVersion2.GetFeijis(cardkeys, cardsDict, cardsStat, out fjkeys);
            // Read from the reduced hand: true only if 52 and 53 both remain.
            bool checkWangFire = CheckWangFire(cardsStat);
            //开始判断1：找比上家单牌法2大的且牌值为1的
            foreach (int key in cardkeys)
            {
                // Step 1: the lowest lone card outside accepted straights, 52/53 excluded; kickers
                // carry no cardvalue limit.
                if (key != _exceptCard
                    && key != TALVARIOCardHelperVersion2.CARDKEYXW
                    && key != TALVARIOCardHelperVersion2.CARDKEYDW 
                    && (cardsStat[key] == 1) && hlszkeys.IndexOf(key) == -1)
                {
                    outInts.Add(cardsDict[key][0]);
                    return outInts;//直接签退
                }
            }
            //结束判断1
            //开始判断2：王炸是合理的，先拆王炸
            if (!checkWangFire)
            {
                // Step 2: with not both held, 52 is preferred over 53.
                if (cardkeys.IndexOf(TALVARIOCardHelperVersion2.CARDKEYXW) != -1)
                {
                    outInts.Add(TALVARIOCardHelperVersion2.CARDKEYXW);
                    return outInts;
                }
                if (cardkeys.IndexOf(TALVARIOCardHelperVersion2.CARDKEYDW) != -1)
                {
                    outInts.Add(TALVARIOCardHelperVersion2.CARDKEYDW);
                    return outInts;
                }
            }
            //结束判断2
            //开始判断3：找比上家单牌法2大的且牌值不为3的，且不为王,插入拆对子，拆顺子的行为
            foreach (int key in cardkeys)
            {
                // Step 3: first card of a free pair.
                if (key != _exceptCard
                    && cardsStat[key] == 2 //该牌有2张
                    && ldkeys.IndexOf(key) == -1//不在连对keys中
                     && hlszkeys.IndexOf(key) == -1)//不在core合理顺中
                {
                    outInts.Add(cardsDict[key][0]);
                    return outInts;//直接签退
                }
            }
            // Step 4: runs flagged true, counts 1, 2, 3 in that order.
            for (int sc = 0; sc < 3; sc++)//查找单牌、对牌、三张、四张，花色顺子中
            {
                for (int s = 0; s < hlszs2.Count; s++)
                {
                    foreach (int key in hlszs2[s])
                    {
                        if (key != _exceptCard && cardsStat[key] == sc + 1 && zhaStateList[s])//灵活查找，只有不是炸弹的顺子才灵活参与
                        {
                            outInts.Add(cardsDict[key][0]);
                            return outInts;//直接签退
                        }
                    }
                }
            }
            foreach (int key in cardkeys)
            {
                // Step 5: one card of a free triple.
                if (key != _exceptCard  && cardsStat[key] == 3 && ldkeys.IndexOf(key) == -1 && fjkeys.IndexOf(key) == -1 && hlszkeys.IndexOf(key) == -1)//加入拆炸弹，拆连对，拆飞机的行为//前提，三张，不参与其他
                {
                    outInts.Add(cardsDict[key][0]);
                    return outInts;//直接签退
                }
            }
            // Step 6: runs flagged false, counts 2 then 3.
            for (int sc = 0; sc < 2; sc++)//加入花色顺子拆开添加顺子
            {
                for (int s = 0; s < hlszs2.Count; s++)
                {
                    foreach (int key in hlszs2[s])
                    {
                        if (key != _exceptCard && cardsStat[key] == sc + 2 && !zhaStateList[s])//不灵活查找，拆掉顺子
                        {
                            outInts.Add(cardsDict[key][0]);
                            return outInts;//直接签退
                        }
                    }
                }
            }
            // Step 7: lone cards of runs flagged false.
            for (int s = 0; s < hlszs2.Count; s++)
            {
                foreach (int key in hlszs2[s])
                {
                    if (key != _exceptCard && cardsStat[key] == 1 && !zhaStateList[s])//不灵活查找，拆掉顺子
                    {
                        outInts.Add(cardsDict[key][0]);
                        return outInts;//直接签退
                    }
                }
            }
            //不完全对的行为  哪怕卡牌有1，也可以拆出对牌
            if (ldkeys.Count > 0)//加入拆连对的行为
            {
                // Step 8: pair-run keys with two cards, then three-card ones.
                foreach (int key in ldkeys)
                {
                    if (key != _exceptCard && cardsStat[key] == 2)
                    {
                        outInts.Add(cardsDict[key][0]);
                        return outInts;//直接签退
                    }
                }
                foreach (int key in ldkeys)
                {
                    if (key != _exceptCard && cardsStat[key] == 3)
                    {
                        outInts.Add(cardsDict[key][0]);
                        return outInts;//直接签退
                    }
                }
            }
            // Step 9: plane triples; if nothing matched, an empty list comes back and the caller
            // adds no hint.
            if (fjkeys.Count > 0)//加入拆飞机行为
            {
                foreach (int key in cardkeys)
                {
                    if (key != _exceptCard && cardsStat[key] == 3 && fjkeys.IndexOf(key) != -1)//加入拆飞机行为
                    {
                        outInts.Add(cardsDict[key][0]);
                        return outInts;//直接签退
                    }
                }
            }
            //结束判断3
            return outInts;
        }

        /// <summary>
        /// 排序型三带二
        /// </summary>
        /// <param name="cardsDict"></param>
        /// <param name="cardsStat"></param>
        /// <param name="cardkeys"></param>
        /// <param name="cardvalue"></param>
        /// <returns></returns>
        public static List<List<int>> GetSanDai2TipBySort(Dictionary<int, List<int>> cardsDict, Dictionary<int, int> cardsStat, List<int> cardkeys, int cardvalue)
        {
            // Triple plus pair, in the same order as GetSanDai1TipBySort with pairs in place of
            // single kickers.
            List<List<int>> tips = new List<List<int>>();
            bool checkWangFire = CheckWangFire(cardsStat);
            List<int> tip = new List<int>();
            foreach (int key in cardkeys)
            {
                if (key > cardvalue && cardsStat[key] == 3)
                {
                    // Asks for one pair from the hand minus this triple.
                    tip = choiceDuiForSandai(cardsDict, cardsStat, cardkeys, key);
                    // Fewer than two cards means no pair was found.
                    if (tip.Count >= 2)
                    {
                        // Both kicker cards come from one key, so checking tip[0] is enough to
                        // keep the triple's own rank out.
                        if (key != TALVARIOCardHelperVersion2.GetCardKey(tip[0]))//添加3带有牌值
                        {
                            List<int> tip3 = new List<int>();
                            tip3.Add(cardsDict[key][0]);
                            tip3.Add(cardsDict[key][1]);
                            tip3.Add(cardsDict[key][2]);
                            tip3.Add(tip[0]);
                            tip3.Add(tip[1]);
                            tips.Add(tip3);
                        }
                    }
                }
            }
            // Records, before bombs are appended, whether any plain triple with pair was found;
            // the fallbacks below run only when none was.
            bool checkCanUse = tips.Count == 0;//检查配三带二 最后才出来|||A-1
            List<List<int>> zhatips = GetAllZha(cardkeys, cardsDict, cardsStat, new List<int>());
            foreach (List<int> lt in zhatips)
            {
                tips.Add(lt);
            }
            if (checkCanUse)//检查配三带二 最后才出来||A-2
            {
                bool checkCanUse2 = true;//王差减， 拆炸弹+三张行为 有王则不能添加，有一弹张一样可添加，没有王炸则可添加
                foreach (int key in cardkeys)
                {
                    if (key > cardvalue && cardsStat[key] == 3)
                    {
                        foreach (int key2 in cardkeys)
                        {
                            // Keys with four or more cards donate their first two cards as the
                            // pair; each such key gives its own hint.
                            if (key != key2 && cardsStat[key2] >= 4)
                            {
                                List<int> tipAdd = new List<int>();
                                tipAdd.Add(cardsDict[key][0]);
                                tipAdd.Add(cardsDict[key][1]);
                                tipAdd.Add(cardsDict[key][2]);
                                tipAdd.Add(cardsDict[key2][0]);
                                tipAdd.Add(cardsDict[key2][1]);
                                tips.Add(tipAdd);
                                checkCanUse2 = false;
                            }
                        }
                    }
                }
                // Only without a four-card donor and with both 52 and 53 held.
                if (checkCanUse2 && checkWangFire)//3+王炸
                {
                    foreach (int key in cardkeys)
                    {
                        if (key > cardvalue && cardsStat[key] == 3)
                        {
                            List<int> tipAdd = new List<int>();
                            tipAdd.Add(cardsDict[key][0]);
                            tipAdd.Add(cardsDict[key][1]);
                            tipAdd.Add(cardsDict[key][2]);
                            // The small and big jokers together become the kicker pair.
                            tipAdd.Add(TALVARIOCardHelperVersion2.CARDKEYXW);
                            // Both constants are raw cards as well as keys, so the hint holds the
                            // triple's three cards plus 52 and 53.
                            tipAdd.Add(TALVARIOCardHelperVersion2.CARDKEYDW);
                            tips.Add(tipAdd);
                        }
                    }
                }
            }
            // Keys with four or more, not only exactly four as in the single-kicker version, give
            // a triple plus a pair found on the remainder.
            foreach (int key in cardkeys)//3带不完全炸弹
            {
                if (cardsStat[key] >= 4 && key > cardvalue)
                {
                    tip = choiceDuiForSandai(cardsDict, cardsStat, cardkeys, key);
                    if (tip.Count >= 2)//添加3带有牌值
                    {
                        if (key != TALVARIOCardHelperVersion2.GetCardKey(tip[0]))//添加3带有牌值
                        {
                            List<int> tip3 = new List<int>();
                            tip3.Add(cardsDict[key][0]);
                            tip3.Add(cardsDict[key][1]);
                            tip3.Add(cardsDict[key][2]);
                            tip3.Add(tip[0]);
                            tip3.Add(tip[1]);
                            tips.Add(tip3);
                        }
                    }
                }
            }                
            return tips;
        }

        /// <summary>
        /// 排序型单顺
        /// </summary>
        /// <param name="cardsDict"></param>
        /// <param name="cardsStat"></param>
        /// <param name="cardkeys"></param>
        /// <param name="cardvalue"></param>
        /// <returns></returns>
        public static List<List<int>> GetDanShunTipBySort(Dictionary<int, List<int>> cardsDict, Dictionary<int, int> cardsStat, List<int> cardkeys, int cardvalue, int outcardcount)
        {
            // Accepted straights, then bombs, then rejected straights.
            List<List<int>> tips = new List<List<int>>();
            List<int> hlszkeys = new List<int>();//合理的顺子
            List<List<int>> bhlsz = new List<List<int>>();//不合理的顺子
            List<List<int>> hlszs = TALVARIOCardHelperVersion2.GetHeliShunziKeys(cardkeys, cardsDict, out bhlsz, out hlszkeys);
            List<int> ldkeys = new List<int>();//组成连对的key
            List<List<int>> lds = TALVARIOCardHelperVersion2.GetLianduis(cardkeys, cardsDict, cardsStat, out ldkeys);
            List<int> fjkeys = new List<int>();//组成飞机的key
            List<List<int>> fjs = TALVARIOCardHelperVersion2.GetFeijis(cardkeys, cardsDict, cardsStat, out fjkeys);
            // Length must equal the previous play's card count, and the lowest key, read from [0],
            // must beat cardvalue. Example: after 4..8 cardvalue is 4; a five-card 5..9 qualifies,
            // 4..8 does not.
            for (int i = 0; i < hlszs.Count; i++)
            {
                if (hlszs[i].Count == outcardcount && TALVARIOCardHelperVersion2.GetCardKey(hlszs[i][0]) > cardvalue)
                 {
                    tips.Add(hlszs[i]);
                }
            }            
            // Bombs are placed before rejected straights, which break more pairs or triples.
            List<List<int>> zhatips = GetAllZha(cardkeys, cardsDict, cardsStat, new List<int>());
            foreach (List<int> lt in zhatips)
            {
                tips.Add(lt);
            }
            //增加不合理的顺子
            foreach (List<int> lt in bhlsz)
            {
                // Rejected straights pass the same length and key tests.
                if (lt.Count == outcardcount && TALVARIOCardHelperVersion2.GetCardKey(lt[0]) > cardvalue)
                {
                    tips.Add(lt);
                }
            }
            return tips;
        }

        /// <summary>
        /// 排序型双顺
        /// </summary>
        /// <param name="cardsDict"></param>
        /// <param name="cardsStat"></param>
        /// <param name="cardkeys"></param>
        /// <param name="cardvalue"></param>
        /// <returns></returns>
        public static List<List<int>> GetShuangShunTipBySort(Dictionary<int, List<int>> cardsDict, Dictionary<int, int> cardsStat, List<int> cardkeys, int cardvalue, int outcardcount)
        {
            // Candidates: runs of pure pairs, runs that split a triple, bombs, then runs that
            // split a bomb.
            List<List<int>> tips = new List<List<int>>();
            List<int> hlszkeys = new List<int>();//合理的顺子
            List<List<int>> bhlsz = new List<List<int>>();//不合理的顺子
            List<List<int>> hlszs = TALVARIOCardHelperVersion2.GetHeliShunziKeys(cardkeys, cardsDict, out bhlsz, out hlszkeys);
            List<int> ldkeys = new List<int>();//组成连对的key
            List<List<int>> lds = TALVARIOCardHelperVersion2.GetLianduis(cardkeys, cardsDict, cardsStat, out ldkeys);
            List<int> fjkeys = new List<int>();//组成飞机的key
            List<List<int>> fjs = TALVARIOCardHelperVersion2.GetFeijis(cardkeys, cardsDict, cardsStat, out fjkeys);

            //侃牌系统
            List<List<int>> lds2 = TALVARIOCardHelperVersion2.GetLianduisJust2(cardkeys, cardsDict, cardsStat);
            // outcardcount counts cards, two per key: three pairs give 6. Example: after 33 44 55
            // cardvalue is 3, and a six-card run from key 4 qualifies.
            if (lds2.Count > 0)
            {
                for (int i = 0; i < lds2.Count; i++)
                {
                    if (lds2[i].Count == outcardcount && TALVARIOCardHelperVersion2.GetCardKey(lds2[i][0]) > cardvalue)
                    {
                        tips.Add(lds2[i]);
                    }
                }
            }
            // Runs taking two cards from some triple; disjoint from the pure-pair list.
            List<List<int>> lds3 = GetLianduisInclude3(cardkeys, cardsDict, cardsStat);
            if (lds3.Count > 0)
            {
                for (int i = 0; i < lds3.Count; i++)
                {
                    if (lds3[i].Count == outcardcount && TALVARIOCardHelperVersion2.GetCardKey(lds3[i][0]) > cardvalue)
                    {
                        tips.Add(lds3[i]);
                    }
                }
            }
            // Bombs sit before runs that break a bomb.
            List<List<int>> zhatips = GetAllZha(cardkeys, cardsDict, cardsStat, new List<int>());
            foreach (List<int> lt in zhatips)
            {
                tips.Add(lt);
            }

            // Runs holding a key with four or more cards; disjoint from both earlier lists.
            List<List<int>> lds4 = GetLianduisInclude4(cardkeys, cardsDict, cardsStat);
            if (lds4.Count > 0)
            {
                for (int i = 0; i < lds4.Count; i++)
                {
                    if (lds4[i].Count == outcardcount && TALVARIOCardHelperVersion2.GetCardKey(lds4[i][0]) > cardvalue)
                    {
                        tips.Add(lds4[i]);
                    }
                }
            }
            return tips;
        }

        /// <summary>
        /// 排序型三顺
        /// </summary>
        /// <param name="cardsDict"></param>
        /// <param name="cardsStat"></param>
        /// <param name="cardkeys"></param>
        /// <param name="cardvalue"></param>
        /// <returns></returns>
        public static List<List<int>> GetSanShunTipBySort(Dictionary<int, List<int>> cardsDict, Dictionary<int, int> cardsStat, List<int> cardkeys, int cardvalue, int outcardcount)
        {
            // Triple runs that stand alone, then triple runs flush against another triple, then
            // bombs, then runs that split a bomb.
            List<List<int>> tips = new List<List<int>>();
            List<int> hlszkeys = new List<int>();//合理的顺子
            List<List<int>> bhlsz = new List<List<int>>();//不合理的顺子
            List<List<int>> hlszs = TALVARIOCardHelperVersion2.GetHeliShunziKeys(cardkeys, cardsDict, out bhlsz, out hlszkeys);
            List<int> ldkeys = new List<int>();//组成连对的key
            List<List<int>> lds = TALVARIOCardHelperVersion2.GetLianduis(cardkeys, cardsDict, cardsStat, out ldkeys);
            List<int> fjkeys = new List<int>();//组成飞机的key
            List<List<int>> fjs = TALVARIOCardHelperVersion2.GetFeijis(cardkeys, cardsDict, cardsStat, out fjkeys);

            //开始对没完全壳子进行合理加工 V1.51，由于飞机会拆出1、2等牌，所以加入侃牌的行为
            List<List<int>> fjs3 = GetFeijisJust3(cardkeys, cardsDict, cardsStat);
            // Only runs of exact triples are considered in the next two passes.
            if (fjs3.Count > 0)//有飞机
            {
                for (int i = 0; i < fjs3.Count; i++)
                {
                    // First pass: the key just below the run does not hold exactly three, and the
                    // key just above either does not or is 15, which no run can reach. Example:
                    // triples at 5, 6 and 9 with outcardcount 6 put [5,6] here.
                    if (fjs3[i].Count == outcardcount&& 
                        TALVARIOCardHelperVersion2.GetCardKey(fjs3[i][0]) > cardvalue &&
                        GetFeijiKeyNum(cardsStat, TALVARIOCardHelperVersion2.GetCardKey(fjs3[i][0]) - 1) != 3)
                    {
                        if (GetFeijiKeyNum(cardsStat, TALVARIOCardHelperVersion2.GetCardKey(fjs3[i][fjs3[i].Count - 1]) + 1) != 3
                            || TALVARIOCardHelperVersion2.GetCardKey(fjs3[i][fjs3[i].Count - 1]) + 1 == TALVARIOCardHelperVersion2.CARDKEYE)
                        {
                            tips.Add(fjs3[i]);
                        }
                    }
                }
            }

            if (fjs3.Count > 0)//有飞机
            { 
                for (int i = 0; i < fjs3.Count; i++)
                {
                    if (fjs3[i].Count == outcardcount &&
                        TALVARIOCardHelperVersion2.GetCardKey(fjs3[i][0]) > cardvalue)
                    {
                        // Second pass is the exact complement of the first, since && binds tighter
                        // than ||: below == 3 || (above == 3 && above != 15). Each run is listed
                        // once. Example: triples at 5, 6, 7 with outcardcount 6 send both [5,6]
                        // and [6,7] here.
                        if (GetFeijiKeyNum(cardsStat, TALVARIOCardHelperVersion2.GetCardKey(fjs3[i][0]) - 1) == 3
                            || GetFeijiKeyNum(cardsStat, TALVARIOCardHelperVersion2.GetCardKey(fjs3[i][fjs3[i].Count - 1]) + 1) == 3 && TALVARIOCardHelperVersion2.GetCardKey(fjs3[i][fjs3[i].Count - 1]) + 1 != TALVARIOCardHelperVersion2.CARDKEYE)
                        {
                            tips.Add(fjs3[i]);
                        }
                    }
                }
            }
            List<List<int>> zhatips = GetAllZha(cardkeys, cardsDict, cardsStat, new List<int>());
            foreach (List<int> lt in zhatips)
            {
                tips.Add(lt);
            }
            // Triple runs containing a four-or-more key, offered after bombs.
            List<List<int>> fjs4 = GetFeijisInclude4(cardkeys, cardsDict, cardsStat);
            if (fjs4.Count > 0)//有飞机
            {
                for (int i = 0; i < fjs4.Count; i++)
                {
                    if (fjs4[i].Count == outcardcount && TALVARIOCardHelperVersion2.GetCardKey(fjs4[i][0]) > cardvalue)
                    {
                        tips.Add(fjs4[i]);
                    }
                }
            }
            return tips;
        }

        /// <summary>
        /// 飞机带对子，取得除了飞机以外的所带牌
        /// </summary>
        /// <param name="_cardsDict"></param>
        /// <param name="_cardsStat"></param>
        /// <param name="_cardkeys"></param>
        /// <param name="feijiCards"></param>
        /// <returns></returns>
        public static List<int> choiceDuiForFeiji(Dictionary<int, List<int>> _cardsDict, Dictionary<int, int> _cardsStat, List<int> _cardkeys, List<int> feijiCards)
        {
            // Needs one pair per triple of the plane, taken from the hand minus every plane
            // triple.
            List<int> outInts = new List<int>();
            List<int> haveInts = new List<int>();
            Dictionary<int, List<int>> cardsDict = GameUtils.Clone(_cardsDict);
            Dictionary<int, int> cardsStat = GameUtils.Clone(_cardsStat);
            List<int> cardkeys = GameUtils.Clone(_cardkeys);
            List<int> exceptKeys = new List<int>();
            // The plane lists three cards per key, so its cards are reduced to a distinct key
            // list.
            foreach (int card in feijiCards)
            {
                int exceptCard = TALVARIOCardHelperVersion2.GetCardKey(card);
                if (exceptKeys.IndexOf(exceptCard) == -1)//排重复
                {
                    exceptKeys.Add(exceptCard);
                }
            }
            foreach (int exceptCard in exceptKeys)
            {
                //开始将其余的卡片重新整理
                if (cardsStat[exceptCard] < 3)
                {
                    // A plane key with fewer than three cards ends with an empty list; the working
                    // copies reduced so far are dropped.
                    return outInts;
                }
                // Each plane key loses its first three cards, the ones the plane itself uses.
                cardsStat[exceptCard] -= 3;
                if (cardsStat[exceptCard] == 0)
                {
                    cardsDict.Remove(exceptCard);
                    cardkeys.Remove(exceptCard);
                }
                else
                {
                    cardsDict[exceptCard].RemoveRange(0, 3);
                }
                //结束将其余的卡片重新整理
            }
            // Example: a plane of keys 6 and 7 wants 2 * 2 = 4 kicker cards.
            int count = exceptKeys.Count * 2;
            List<int> hlszkeys = new List<int>();//合理的顺子
            List<List<int>> bhlsz = new List<List<int>>();//不合理的顺子
            List<List<int>> hlszs = TALVARIOCardHelperVersion2.GetHeliShunziKeys(cardkeys, cardsDict, out bhlsz, out hlszkeys);
            List<bool> zhaStateList;//顺子的炸弹状态
            List<List<int>> hlszs2 = TALVARIOCardHelperVersion2.GetShunziKeyList(hlszkeys, cardsStat, out zhaStateList);
            List<int> ldkeys = new List<int>();//组成连对的key
            List<List<int>> lds = TALVARIOCardHelperVersion2.GetLianduis(cardkeys, cardsDict, cardsStat, out ldkeys);
            List<int> fjkeys = new List<int>();//组成飞机的key
            List<List<int>> fjs = TALVARIOCardHelperVersion2.GetFeijis(cardkeys, cardsDict, cardsStat, out fjkeys);
            //开始判断2：找对牌
            foreach (int key in cardkeys)
            {
                // Each pass checks before adding two cards of one key, so with an even target the
                // list never grows past count.
                if (outInts.Count == count)
                {
                    break;
                }
                // Free pairs outside accepted straights and outside the plane's keys; this first
                // pass does not test ldkeys.
                if (exceptKeys.IndexOf(key) == -1 && cardsStat[key] == 2 && hlszkeys.IndexOf(key) == -1)//不在core合理顺中
                {
                    AddIntNumToList(outInts, cardsDict[key][0]);
                    AddIntNumToList(outInts, cardsDict[key][1]);
                }
            }
            //结束判断2
            //开始判断3：找姿势不好的对牌 先单张查找
            if (outInts.Count < count)
            {
                for (int sc = 0; sc < hlszs2.Count; sc++)//加入一般花色顺子拆开添加顺子
                {
                    foreach (int key in hlszs2[sc])
                    {
                        if (outInts.Count == count)
                        {
                            break;
                        }
                        // Pairs of runs flagged true.
                        if (cardsStat[key] == 2 && zhaStateList[sc])//灵活查找，不要炸弹
                        {
                            AddIntNumToList(outInts, cardsDict[key][0]);
                            AddIntNumToList(outInts, cardsDict[key][1]);
                        }
                    }
                }
            }
            if (outInts.Count < count)
            {
                for (int sc = 0; sc < hlszs2.Count; sc++)//查找对牌、三张、四张，花色顺子中
                {
                    foreach (int key in hlszs2[sc])
                    {
                        if (outInts.Count == count)
                        {
                            break;
                        }
                        // Three-card keys of runs flagged true give two cards.
                        if (cardsStat[key] == 3 && zhaStateList[sc])//灵活查找，不要炸弹
                        {
                            AddIntNumToList(outInts, cardsDict[key][0]);
                            AddIntNumToList(outInts, cardsDict[key][1]);
                        }
                    }
                }
            }
            if (outInts.Count < count)
            {
                foreach (int key in cardkeys)
                {
                    if (outInts.Count == count)
                    {
                        break;
                    }
                    // Free triples give two cards.
                    if (cardsStat[key] == 3 && ldkeys.IndexOf(key) == -1 && fjkeys.IndexOf(key) == -1 && hlszkeys.IndexOf(key) == -1)//加入拆炸弹行为
                    {
                        AddIntNumToList(outInts, cardsDict[key][0]);
                        AddIntNumToList(outInts, cardsDict[key][1]);
                    }
                }
            }
            if (outInts.Count < count)
            {
                for (int sc = 0; sc < hlszs2.Count; sc++)//查找对牌、三张、四张，花色顺子中
                {
                    foreach (int key in hlszs2[sc])
                    {
                        if (outInts.Count == count)
                        {
                            break;
                        }
                        // Three-card keys of runs flagged false come before two-card ones.
                        if (cardsStat[key] == 3 && !zhaStateList[sc])//不灵活查找，拆掉顺子(查找三张)
                        {
                            //顺子里取三张数据
                            AddIntNumToList(outInts, cardsDict[key][0]);
                            AddIntNumToList(outInts, cardsDict[key][1]);
                        }
                    }
                }
            }
            if (outInts.Count < count)
            {
                for (int sc = 0; sc < hlszs2.Count; sc++)//查找对牌、三张、四张，花色顺子中
                {
                    foreach (int key in hlszs2[sc])
                    {
                        if (outInts.Count == count)
                        {
                            break;
                        }
                        if (cardsStat[key] == 2 && !zhaStateList[sc])//不灵活查找，拆掉顺子(查找对牌)
                        {
                            //顺子里取对牌数据
                            AddIntNumToList(outInts, cardsDict[key][0]);
                            AddIntNumToList(outInts, cardsDict[key][1]);
                        }
                    }
                }
            }
            //不完全对的行为  哪怕卡牌有1，也可以拆出对牌
            if (outInts.Count < count)
            {
                // Pair-run keys, two-card ones first, then three-card ones in the next pass.
                foreach (int key in ldkeys)
                {
                    if (outInts.Count == count)
                    {
                        break;
                    }
                    if (cardsStat[key] == 2)
                    {
                        AddIntNumToList(outInts, cardsDict[key][0]);
                        AddIntNumToList(outInts, cardsDict[key][1]);
                    }
                }
            }
            if (outInts.Count < count)
            {
                foreach (int key in ldkeys)
                {
                    if (outInts.Count == count)
                    {
                        break;
                    }
                    if (cardsStat[key] == 3)
                    {
                        AddIntNumToList(outInts, cardsDict[key][0]);
                        AddIntNumToList(outInts, cardsDict[key][1]);
                    }
                }
            }
            // Plane triples of the remainder last; the result can end shorter than count, and
            // GetFeijiDaiDuiTipBySort keeps only a full set.
            if (outInts.Count < count && fjs.Count > 0)
            {
                foreach (int key in fjkeys)
                {
                    if (outInts.Count == count)
                    {
                        break;
                    }
                    if (cardsStat[key] == 3)
                    {
                        AddIntNumToList(outInts, cardsDict[key][0]);
                        AddIntNumToList(outInts, cardsDict[key][1]);
                    }
                }
            }
            //结束判断3
            return outInts;
        }

        /// <summary>
        /// 飞机带单张，取得除了飞机以外的所带牌
        /// </summary>
        /// <param name="_cardsDict"></param>
        /// <param name="_cardsStat"></param>
        /// <param name="_cardkeys"></param>
        /// <param name="feijiCards"></param>
        /// <returns></returns>
        public static List<int> choiceDanzhangForFeiji(Dictionary<int, List<int>> _cardsDict, Dictionary<int, int> _cardsStat, List<int> _cardkeys, List<int> feijiCards)
        {
            // Final kickers.
            List<int> outInts = new List<int>();
            // Lone cards and one of 52/53, gathered before deciding whether they cover count.
            List<int> haveInts = new List<int>();
            Dictionary<int, List<int>> cardsDict = GameUtils.Clone(_cardsDict);
            Dictionary<int, int> cardsStat = GameUtils.Clone(_cardsStat);
            List<int> cardkeys = GameUtils.Clone(_cardkeys);
            List<int> exceptKeys = new List<int>();
            foreach (int card in feijiCards)
            {
                int exceptCard = TALVARIOCardHelperVersion2.GetCardKey(card);
                if (exceptKeys.IndexOf(exceptCard) == -1)//排重复
                {
                    exceptKeys.Add(exceptCard);
                }
            }
            foreach (int exceptCard in exceptKeys)
            {
                //开始将其余的卡片重新整理
                if (cardsStat[exceptCard] < 3)
                {
                    return outInts;
                }
                cardsStat[exceptCard] -= 3;
                if (cardsStat[exceptCard] == 0)
                {
                    cardsDict.Remove(exceptCard);
                    cardkeys.Remove(exceptCard);
                }
                else
                {
                    cardsDict[exceptCard].RemoveRange(0, 3);
                }
                //结束将其余的卡片重新整理
            }
            // One kicker per triple: a two-triple plane wants 2 cards.
            int count = exceptKeys.Count;
            List<int> hlszkeys = new List<int>();//合理的顺子
            List<List<int>> bhlsz = new List<List<int>>();//不合理的顺子
            List<List<int>> hlszs = TALVARIOCardHelperVersion2.GetHeliShunziKeys(cardkeys, cardsDict, out bhlsz, out hlszkeys);
            List<bool> zhaStateList;//顺子的炸弹状态
            List<List<int>> hlszs2 = TALVARIOCardHelperVersion2.GetShunziKeyList(hlszkeys, cardsStat, out zhaStateList);
            List<int> ldkeys = new List<int>();//组成连对的key
            List<List<int>> lds = TALVARIOCardHelperVersion2.GetLianduis(cardkeys, cardsDict, cardsStat, out ldkeys);
            List<int> fjkeys = new List<int>();//组成飞机的key
            List<List<int>> fjs = TALVARIOCardHelperVersion2.GetFeijis(cardkeys, cardsDict, cardsStat, out fjkeys);
            // Read from the caller's _cardsStat, not the reduced copy, so it reflects the whole
            // hand.
            bool checkWangFire = CheckWangFire(_cardsStat);
            //开始判断1：找比上家单牌法2大的且牌值为1的
            foreach (int key in cardkeys)
            {
                // Every lone card outside accepted straights and plane keys, lowest key first.
                if (exceptKeys.IndexOf(key) == -1
                    && key != TALVARIOCardHelperVersion2.CARDKEYXW
                    && key != TALVARIOCardHelperVersion2.CARDKEYDW
                    && (cardsStat[key] == 1) && hlszkeys.IndexOf(key) == -1)
                {
                    AddIntNumToList(haveInts, cardsDict[key][0]);
                }
            }
            //结束判断1
            //开始判断2：王炸是合理的，先拆王炸
            if (!checkWangFire)
            {
                // 52 is preferred over 53, and either is added only when not both are held.
                if (cardkeys.IndexOf(TALVARIOCardHelperVersion2.CARDKEYXW) != -1)
                {
                    AddIntNumToList(haveInts, TALVARIOCardHelperVersion2.CARDKEYXW);
                }
                else if (cardkeys.IndexOf(TALVARIOCardHelperVersion2.CARDKEYDW) != -1)
                {
                    AddIntNumToList(haveInts, TALVARIOCardHelperVersion2.CARDKEYDW);
                }
            }
            //结束判断2
            //开始判断3：找比上家单牌法2大的且牌值不为3的，且不为王,插入拆对子，拆顺子的行为
            if (haveInts.Count < count)
            {
                // Not enough lone cards: all of them go in, and addcard counts what is still
                // missing.
                for (int i = 0; i < haveInts.Count; i++)
                {
                    outInts.Add(haveInts[i]);
                }
                int addcard = count - haveInts.Count;
                if (addcard > 0)
                {
                    // Free pairs give two cards while two or more are missing and one when only
                    // one is.
                    foreach (int key in cardkeys)
                    {
                        if (exceptKeys.IndexOf(key) == -1
                        && cardsStat[key] == 2 //该牌有2张
                        && ldkeys.IndexOf(key) == -1//不在连对keys中
                         && hlszkeys.IndexOf(key) == -1)//不在core合理顺中
                        {
                            // addcard == 0 stops the scan once the target is met.
                            if (addcard == 0) break;
                            if (addcard == 1)//可以加单牌
                            {
                                AddIntNumToList(outInts, cardsDict[key][0]);
                                addcard--;
                            }
                            else if (addcard >= 2)
                            {
                                AddIntNumToList(outInts, cardsDict[key][0]);
                                AddIntNumToList(outInts, cardsDict[key][1]);
                                addcard -= 2;
                            }
                        }
                    }
                    if (addcard > 0)//顺子中有单牌
                    {
                        for (int sc = 0; sc < hlszs2.Count; sc++)//查找单牌、对牌、三张、四张，花色顺子中
                        {
                            foreach (int key in hlszs2[sc])
                            {
                                // Lone cards of runs flagged true, one at a time.
                                if (exceptKeys.IndexOf(key) == -1 && addcard > 0 && cardsStat[key] == 1 && zhaStateList[sc])//灵活查找，只有不是炸弹的顺子才灵活参与
                                {
                                    AddIntNumToList(outInts, cardsDict[key][0]);
                                    addcard--;
                                }
                            }
                        }
                    }
                    if (addcard > 0)//顺子中有对牌
                    {
                        for (int sc = 0; sc < hlszs2.Count; sc++)//查找对牌、三张、四张，花色顺子中
                        {
                            foreach (int key in hlszs2[sc])
                            {
                                // Two-card keys of runs flagged true.
                                if (exceptKeys.IndexOf(key) == -1 && cardsStat[key] == 2 && zhaStateList[sc])//灵活查找，只有不是炸弹的顺子才灵活参与
                                {
                                    if (addcard == 0) break;
                                    if (addcard == 1)//可以加单牌
                                    {
                                        AddIntNumToList(outInts, cardsDict[key][0]);
                                        addcard--;
                                    }
                                    else if (addcard >= 2)
                                    {
                                        AddIntNumToList(outInts, cardsDict[key][0]);
                                        AddIntNumToList(outInts, cardsDict[key][1]);
                                        addcard -= 2;
                                    }
                                }
                            }
                        }

                    }
                    if (addcard > 0)//存在不是炸弹的三带顺
                    {
                        for (int sc = 0; sc < hlszs2.Count; sc++)//查找对牌、三张、四张，花色顺子中
                        {
                            foreach (int key in hlszs2[sc])
                            {
                                // Three-card keys of runs flagged true give up to three cards,
                                // matching what is still missing.
                                if (exceptKeys.IndexOf(key) == -1 && cardsStat[key] == 3 && zhaStateList[sc])//灵活查找，只有不是炸弹的顺子才灵活参与
                                {
                                    if (addcard == 0) break;
                                    if (addcard == 1)//可以加单牌
                                    {
                                        AddIntNumToList(outInts, cardsDict[key][0]);
                                        addcard--;
                                    }
                                    else if (addcard == 2)
                                    {
                                        AddIntNumToList(outInts, cardsDict[key][0]);
                                        AddIntNumToList(outInts, cardsDict[key][1]);
                                        addcard -= 2;
                                    }
                                    else if (addcard >= 3)
                                    {
                                        AddIntNumToList(outInts, cardsDict[key][0]);
                                        AddIntNumToList(outInts, cardsDict[key][1]);
                                        AddIntNumToList(outInts, cardsDict[key][2]);
                                        addcard -= 3;
                                    }
                                }
                            }
                        }
                    }
                    if (addcard > 0)
                    {
                        foreach (int key in cardkeys)
                        {
                            // Free triples give up to three cards.
                            if (exceptKeys.IndexOf(key) == -1 && cardsStat[key] == 3 && ldkeys.IndexOf(key) == -1 && fjkeys.IndexOf(key) == -1 && hlszkeys.IndexOf(key) == -1)
                            {
                                if (addcard == 0) break;
                                if (addcard == 1)//可以加单牌
                                {
                                    AddIntNumToList(outInts, cardsDict[key][0]);
                                    addcard--;
                                }
                                else if (addcard == 2)
                                {
                                    AddIntNumToList(outInts, cardsDict[key][0]);
                                    AddIntNumToList(outInts, cardsDict[key][1]);
                                    addcard -= 2;
                                }
                                else if (addcard >= 3)
                                {
                                    AddIntNumToList(outInts, cardsDict[key][0]);
                                    AddIntNumToList(outInts, cardsDict[key][1]);
                                    AddIntNumToList(outInts, cardsDict[key][2]);
                                    addcard -= 3;
                                }
                            }
                        }
                    }
                    // This and the next two passes revisit runs flagged true; addcard drops by the
                    // cards tried even when AddIntNumToList finds one already present, so the list
                    // can end shorter than count.
                    if (addcard > 0)
                    {
                        for (int sc = 0; sc < hlszs2.Count; sc++)//加入花色顺子拆开添加顺子
                        {
                            foreach (int key in hlszs2[sc])
                            {
                                if (exceptKeys.IndexOf(key) == -1 && cardsStat[key] == 2 && zhaStateList[sc])
                                {
                                    if (addcard == 0) break;
                                    if (addcard == 1)//可以加单牌
                                    {
                                        AddIntNumToList(outInts, cardsDict[key][0]);
                                        addcard--;
                                    }
                                    else if (addcard >= 2)
                                    {
                                        AddIntNumToList(outInts, cardsDict[key][0]);
                                        AddIntNumToList(outInts, cardsDict[key][1]);
                                        addcard -= 2;
                                    }
                                }
                            }
                        }
                    }
                    if (addcard > 0)
                    {
                        for (int sc = 0; sc < hlszs2.Count; sc++)//加入花色顺子拆开添加顺子
                        {
                            foreach (int key in hlszs2[sc])
                            {
                                if (exceptKeys.IndexOf(key) == -1 && cardsStat[key] == 3 && zhaStateList[sc])
                                {
                                    if (addcard == 0) break;
                                    if (addcard == 1)//可以加单牌
                                    {
                                        AddIntNumToList(outInts, cardsDict[key][0]);
                                        addcard--;
                                    }
                                    else if (addcard == 2)
                                    {
                                        AddIntNumToList(outInts, cardsDict[key][0]);
                                        AddIntNumToList(outInts, cardsDict[key][1]);
                                        addcard -= 2;
                                    }
                                    else if (addcard >= 3)
                                    {
                                        AddIntNumToList(outInts, cardsDict[key][0]);
                                        AddIntNumToList(outInts, cardsDict[key][1]);
                                        AddIntNumToList(outInts, cardsDict[key][2]);
                                        addcard -= 3;
                                    }
                                }
                            }
                        }
                    }
                    if (addcard > 0)
                    {
                        for (int sc = 0; sc < hlszs2.Count; sc++)//加入花色顺子拆开添加顺子
                        {
                            foreach (int key in hlszs2[sc])
                            {
                                if (exceptKeys.IndexOf(key) == -1 && addcard > 0 && cardsStat[key] == 1 && zhaStateList[sc])
                                {
                                    AddIntNumToList(outInts, cardsDict[key][0]);
                                    addcard--;
                                }
                            }
                        }
                    }
                    //不完全对的行为  哪怕卡牌有1，也可以拆出对牌
                    if (addcard > 0)//加入拆连对的行为
                    {
                        // Pair-run keys with two cards, then three-card ones.
                        foreach (int key in ldkeys)
                        {
                            if (exceptKeys.IndexOf(key) == -1 && cardsStat[key] == 2)
                            {
                                if (addcard == 0) break;
                                if (addcard == 1)//可以加单牌
                                {
                                    AddIntNumToList(outInts, cardsDict[key][0]);
                                    addcard--;
                                }
                                else if (addcard >= 2)
                                {
                                    AddIntNumToList(outInts, cardsDict[key][0]);
                                    AddIntNumToList(outInts, cardsDict[key][1]);
                                    addcard -= 2;
                                }
                            }
                        }
                        foreach (int key in ldkeys)
                        {
                            if (exceptKeys.IndexOf(key) == -1 && cardsStat[key] == 3)
                            {
                                if (addcard == 0) break;
                                if (addcard == 1)//可以加单牌
                                {
                                    AddIntNumToList(outInts, cardsDict[key][0]);
                                    addcard--;
                                }
                                else if (addcard == 2)
                                {
                                    AddIntNumToList(outInts, cardsDict[key][0]);
                                    AddIntNumToList(outInts, cardsDict[key][1]);
                                    addcard -= 2;
                                }
                                else if (addcard >= 3)
                                {
                                    AddIntNumToList(outInts, cardsDict[key][0]);
                                    AddIntNumToList(outInts, cardsDict[key][1]);
                                    AddIntNumToList(outInts, cardsDict[key][2]);
                                    addcard -= 3;
                                }
                            }
                        }
                    }
                    // Plane triples of the remainder last.
                    if (addcard > 0 && fjs.Count > 0)//加入拆飞机行为
                    {
                        foreach (int key in fjkeys)
                        {
                            if (exceptKeys.IndexOf(key) == -1 && cardsStat[key] == 3)
                            {
                                if (addcard == 0) break;
                                if (addcard == 1)//可以加单牌
                                {
                                    AddIntNumToList(outInts, cardsDict[key][0]);
                                    addcard--;
                                }
                                else if (addcard == 2)
                                {
                                    AddIntNumToList(outInts, cardsDict[key][0]);
                                    AddIntNumToList(outInts, cardsDict[key][1]);
                                    addcard -= 2;
                                }
                                else if (addcard >= 3)
                                {
                                    AddIntNumToList(outInts, cardsDict[key][0]);
                                    AddIntNumToList(outInts, cardsDict[key][1]);
                                    AddIntNumToList(outInts, cardsDict[key][2]);
                                    addcard -= 3;
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                // Enough lone cards: the first count of them, lowest keys first, with 52 or 53
                // last in haveInts.
                for (int i = 0; i < count; i++)
                {
                    outInts.Add(haveInts[i]);
                }
            }
            //结束判断3
            return outInts;
        }

        /// <summary>
        /// 排序型飞机带单张
        /// </summary>
        /// <param name="cardsDict"></param>
        /// <param name="cardsStat"></param>
        /// <param name="cardkeys"></param>
        /// <param name="cardvalue"></param>
        /// <returns></returns>
        public static List<List<int>> GetFeijiDaiDanTipBySort(Dictionary<int, List<int>> cardsDict, Dictionary<int, int> cardsStat, List<int> cardkeys, int cardvalue, int outcardcount)
        {
            // Plane plus one kicker per triple; the run tests follow GetSanShunTipBySort.
            List<List<int>> tips = new List<List<int>>();
            // Four cards per triple: an 8-card play gives jcount 2, so a 6-card run and 2 kickers.
            int jcount = outcardcount / 4;
            List<int> tip = new List<int>();
            // Only pure triple runs are used in the first two passes.
            List<List<int>> fjs2 = GetFeijisJust3(cardkeys, cardsDict, cardsStat);
            if (fjs2.Count > 0)
            {
                for (int i = 0; i < fjs2.Count; i++)
                {
                    // Run length plus kickers must equal outcardcount and the run's lowest key
                    // must beat cardvalue; this first pass takes runs not flush against another
                    // triple.
                    if (fjs2[i].Count + jcount == outcardcount &&
                      TALVARIOCardHelperVersion2.GetCardKey(fjs2[i][0]) > cardvalue &&
                      GetFeijiKeyNum(cardsStat, TALVARIOCardHelperVersion2.GetCardKey(fjs2[i][0]) - 1) != 3)
                    {
                        if (GetFeijiKeyNum(cardsStat, TALVARIOCardHelperVersion2.GetCardKey(fjs2[i][fjs2[i].Count - 1]) + 1) != 3
                              || TALVARIOCardHelperVersion2.GetCardKey(fjs2[i][fjs2[i].Count - 1]) + 1 == TALVARIOCardHelperVersion2.CARDKEYE)
                        {
                            tip = choiceDanzhangForFeiji(cardsDict, cardsStat, cardkeys, fjs2[i]);
                            // Incomplete kicker sets are dropped.
                            if (tip.Count == jcount)
                            {
                                //去重
                                bool haveEqual = false;
                                List<int> tip3 = new List<int>();
                                foreach (int card in fjs2[i])
                                {
                                    tip3.Add(card);
                                    // Any kicker equal to a plane card drops the candidate;
                                    // otherwise the plane's cards come first, then the kickers.
                                    if (tip.IndexOf(card) != -1)
                                    {
                                        haveEqual = true;
                                        break;
                                    }
                                }
                                if (!haveEqual)
                                {
                                    foreach (int card in tip) tip3.Add(card);
                                    tips.Add(tip3);
                                }
                            }
                        }
                    }
                }
                for (int i = 0; i < fjs2.Count; i++)
                {
                    if (fjs2[i].Count + jcount == outcardcount &&
                      TALVARIOCardHelperVersion2.GetCardKey(fjs2[i][0]) > cardvalue)
                    {
                        // Second pass: runs flush against another triple, the complement of the
                        // first.
                        if (GetFeijiKeyNum(cardsStat, TALVARIOCardHelperVersion2.GetCardKey(fjs2[i][0]) - 1) == 3
                            || GetFeijiKeyNum(cardsStat, TALVARIOCardHelperVersion2.GetCardKey(fjs2[i][fjs2[i].Count - 1]) + 1) == 3 && TALVARIOCardHelperVersion2.GetCardKey(fjs2[i][fjs2[i].Count - 1]) + 1 != TALVARIOCardHelperVersion2.CARDKEYE)
                        {
                            tip = choiceDanzhangForFeiji(cardsDict, cardsStat, cardkeys, fjs2[i]);
                            if (tip.Count == jcount)
                            {
                                //去重
                                bool haveEqual = false;
                                List<int> tip3 = new List<int>();
                                foreach (int card in fjs2[i])
                                {
                                    tip3.Add(card);
                                    if (tip.IndexOf(card) != -1)
                                    {
                                        haveEqual = true;
                                        break;
                                    }
                                }
                                if (!haveEqual)
                                {
                                    foreach (int card in tip) tip3.Add(card);
                                    tips.Add(tip3);
                                }
                            }
                        }
                    }
                }
            }
            // Bombs sit between pure planes and planes that split a bomb.
            List<List<int>> zhatips = GetAllZha(cardkeys, cardsDict, cardsStat, new List<int>());
            foreach (List<int> lt in zhatips)
            {
                tips.Add(lt);
            }
            List<List<int>> fjs3 = GetFeijisInclude4(cardkeys, cardsDict, cardsStat);
            if (fjs3.Count > 0)
            {
                for (int i = 0; i < fjs3.Count; i++)
                {
                    // Runs with a four-or-more key; choiceDanzhangForFeiji removes three cards of
                    // each plane key and skips plane keys when choosing.
                    if (fjs3[i].Count + jcount == outcardcount && TALVARIOCardHelperVersion2.GetCardKey(fjs3[i][0]) > cardvalue)
                    {
                        tip = choiceDanzhangForFeiji(cardsDict, cardsStat, cardkeys, fjs3[i]);
                        if (tip.Count == jcount)
                        {
                            //去重复
                            bool haveEqual = false;
                            List<int> tip3 = new List<int>();
                            foreach (int card in fjs3[i])
                            {
                                tip3.Add(card);
                                if (tip.IndexOf(card) != -1)
                                {
                                    haveEqual = true;
                                    break;
                                }
                            }
                            if (!haveEqual)
                            {
                                foreach (int card in tip) tip3.Add(card);
                                tips.Add(tip3);
                            }
                        }
                    }
                }
            }
            return tips;
        }

        /// <summary>
        /// 排序型飞机带对子
        /// </summary>
        /// <param name="cardsDict"></param>
        /// <param name="cardsStat"></param>
        /// <param name="cardkeys"></param>
        /// <param name="cardvalue"></param>
        /// <returns></returns>
        public static List<List<int>> GetFeijiDaiDuiTipBySort(Dictionary<int, List<int>> cardsDict, Dictionary<int, int> cardsStat, List<int> cardkeys, int cardvalue, int outcardcount)
        {
            List<List<int>> tips = new List<List<int>>();
            // Five cards per triple, three plus a pair: a 10-card play gives jcount 2, so a 6-card
            // run and 4 kicker cards.
            int jcount = outcardcount / 5;
            List<int> tip = new List<int>();
            List<List<int>> fjs2 = GetFeijisJust3(cardkeys, cardsDict, cardsStat);
            if (fjs2.Count > 0)
            {
                for (int i = 0; i < fjs2.Count; i++)
                {
                    // First pass: runs not flush against another triple, same tests as
                    // GetSanShunTipBySort.
                    if (fjs2[i].Count + jcount * 2 == outcardcount &&
                     TALVARIOCardHelperVersion2.GetCardKey(fjs2[i][0]) > cardvalue &&
                     GetFeijiKeyNum(cardsStat, TALVARIOCardHelperVersion2.GetCardKey(fjs2[i][0]) - 1) != 3)
                    {
                        if (GetFeijiKeyNum(cardsStat, TALVARIOCardHelperVersion2.GetCardKey(fjs2[i][fjs2[i].Count - 1]) + 1) != 3
                            || TALVARIOCardHelperVersion2.GetCardKey(fjs2[i][fjs2[i].Count - 1]) + 1 == TALVARIOCardHelperVersion2.CARDKEYE)
                        {
                            tip = choiceDuiForFeiji(cardsDict, cardsStat, cardkeys, fjs2[i]);
                            // Kickers must fill exactly jcount pairs.
                            if (tip.Count == jcount * 2)
                            {
                                //去重
                                bool haveEqual = false;
                                List<int> tip3 = new List<int>();
                                foreach (int card in fjs2[i])
                                {
                                    tip3.Add(card);
                                    if (tip.IndexOf(card) != -1)
                                    {
                                        haveEqual = true;
                                        break;
                                    }
                                }
                                if (!haveEqual)
                                {
                                    foreach (int card in tip) tip3.Add(card);
                                    tips.Add(tip3);
                                }
                            }
                        }
                    }
                }
                for (int i = 0; i < fjs2.Count; i++)
                {
                    if (fjs2[i].Count + jcount * 2 == outcardcount &&
                      TALVARIOCardHelperVersion2.GetCardKey(fjs2[i][0]) > cardvalue)
                    {
                        // Second pass: the complement, runs flush against another triple.
                        if (GetFeijiKeyNum(cardsStat, TALVARIOCardHelperVersion2.GetCardKey(fjs2[i][0]) - 1) == 3
                            || GetFeijiKeyNum(cardsStat, TALVARIOCardHelperVersion2.GetCardKey(fjs2[i][fjs2[i].Count - 1]) + 1) == 3
                            && TALVARIOCardHelperVersion2.GetCardKey(fjs2[i][fjs2[i].Count - 1]) + 1 != TALVARIOCardHelperVersion2.CARDKEYE)
                        {
                            tip = choiceDuiForFeiji(cardsDict, cardsStat, cardkeys, fjs2[i]);
                            if (tip.Count == jcount * 2)
                            {
                                //去重
                                bool haveEqual = false;
                                List<int> tip3 = new List<int>();
                                foreach (int card in fjs2[i])
                                {
                                    // Here the overlap check runs before the card is added; a
                                    // candidate with any shared card is dropped either way.
                                    if (tip.IndexOf(card) != -1)
                                    {
                                        haveEqual = true;
                                        break;
                                    }
                                    tip3.Add(card);
                                }
                                if (!haveEqual)
                                {
                                    foreach (int card in tip) tip3.Add(card);
                                    tips.Add(tip3);
                                }
                            }
                        }
                    }
                }
            }
            List<List<int>> zhatips = GetAllZha(cardkeys, cardsDict, cardsStat, new List<int>());
            foreach (List<int> lt in zhatips)
            {
                tips.Add(lt);
            }
            // Triple runs that split a bomb come after the bombs.
            List<List<int>> fjs3 = GetFeijisInclude4(cardkeys, cardsDict, cardsStat);
            if (fjs3.Count > 0)
            {
                for (int i = 0; i < fjs3.Count; i++)
                {
                    if (fjs3[i].Count + jcount * 2 == outcardcount
                        && TALVARIOCardHelperVersion2.GetCardKey(fjs3[i][0]) > cardvalue)
                    {
                        tip = choiceDuiForFeiji(cardsDict, cardsStat, cardkeys, fjs3[i]);
                        if (tip.Count == jcount * 2)
                        {
                            //去重
                            bool haveEqual = false;
                            List<int> tip3 = new List<int>();
                            foreach (int card in fjs3[i])
                            {
                                if (tip.IndexOf(card) != -1)
                                {
                                    haveEqual = true;
                                    break;
                                }
                                tip3.Add(card);
                            }
                            if (!haveEqual)
                            {
                                foreach (int card in tip) tip3.Add(card);
                                tips.Add(tip3);
                            }
                        }
                    }
                }
            }
            return tips;
        }

        /// <summary>
        /// 四带二单张
        /// </summary>
        /// <param name="_cardsDict"></param>
        /// <param name="_cardsStat"></param>
        /// <param name="_cardkeys"></param>
        /// <param name="_exceptCard"></param>
        /// <returns></returns>
        public static List<int> choiceDanzhangForSidai(Dictionary<int, List<int>> _cardsDict, Dictionary<int, int> _cardsStat, List<int> _cardkeys, int _exceptCard)
        {
            // Up to two kicker cards for four of a kind.
            List<int> outInts = new List<int>();
            // Lone cards gathered first, at most two.
            List<int> haveInts = new List<int>();
            Dictionary<int, List<int>> cardsDict = GameUtils.Clone(_cardsDict);
            Dictionary<int, int> cardsStat = GameUtils.Clone(_cardsStat);
            List<int> cardkeys = GameUtils.Clone(_cardkeys);
            //开始将其余的卡片重新整理
            if (cardsStat[_exceptCard] < 4)
            {
                // Fewer than four cards of _exceptCard gives an empty list.
                return outInts;
            }
            // The four cards leave the working hand; a key of exactly four is removed entirely.
            cardsStat[_exceptCard] -= 4;
            if (cardsStat[_exceptCard] == 0)
            {
                cardsDict.Remove(_exceptCard);
                cardkeys.Remove(_exceptCard);
            }
            else
            {
                cardsDict[_exceptCard].RemoveRange(0, 4);
            }
            //结束将其余的卡片重新整理
            List<int> hlszkeys = new List<int>();//合理的顺子
            List<List<int>> bhlsz = new List<List<int>>();//不合理的顺子
            List<List<int>> hlszs = TALVARIOCardHelperVersion2.GetHeliShunziKeys(cardkeys, cardsDict, out bhlsz, out hlszkeys);
            List<bool> zhaStateList;//顺子的炸弹状态
            List<List<int>> hlszs2 = TALVARIOCardHelperVersion2.GetShunziKeyList(hlszkeys, cardsStat, out zhaStateList);
            List<int> ldkeys = new List<int>();//组成连对的key
            List<List<int>> lds = TALVARIOCardHelperVersion2.GetLianduis(cardkeys, cardsDict, cardsStat, out ldkeys);
            List<int> fjkeys = new List<int>();//组成飞机的key
            List<List<int>> fjs = TALVARIOCardHelperVersion2.GetFeijis(cardkeys, cardsDict, cardsStat, out fjkeys);
            bool checkWangFire = CheckWangFire(cardsStat);
            //开始判断1：找比上家单牌法2大的且牌值为1的
            foreach (int key in cardkeys)
            {
                // Lone cards outside accepted straights, 52/53 excluded, lowest first; the scan
                // stops once two are held.
                if (key != _exceptCard
                    && key != TALVARIOCardHelperVersion2.CARDKEYXW
                    && key != TALVARIOCardHelperVersion2.CARDKEYDW
                    && (cardsStat[key] == 1) && hlszkeys.IndexOf(key) == -1)
                {
                    if (haveInts.Count == 2)
                    {
                        break;
                    }
                    else
                    {
                        AddIntNumToList(haveInts, cardsDict[key][0]);
                    }
                }
            }
            //结束判断1
            //开始判断2：王炸是合理的，先拆王炸
            if (!checkWangFire && haveInts.Count < 2)
            {
                // With fewer than two lone cards and not both 52 and 53 held, the one held is
                // added, 52 first.
                if (cardkeys.IndexOf(TALVARIOCardHelperVersion2.CARDKEYXW) != -1)
                {
                    haveInts.Add(TALVARIOCardHelperVersion2.CARDKEYXW);
                }
                else if (cardkeys.IndexOf(TALVARIOCardHelperVersion2.CARDKEYDW) != -1)
                {
                    haveInts.Add(TALVARIOCardHelperVersion2.CARDKEYDW);
                }
            }
            //结束判断2
            //开始判断3：找比上家单牌法2大的且牌值不为3的，且不为王,插入拆对子，拆顺子的行为
            if (haveInts.Count == 0)
            {
                // No lone card: two cards are sought at once. Each later block runs only while
                // outInts is still empty, so a block that finds one card ends the search with one.
                if (outInts.Count == 0)
                {
                    foreach (int key in cardkeys)
                    {
                        if (key != _exceptCard
                        && cardsStat[key] == 2 //该牌有2张
                        && ldkeys.IndexOf(key) == -1//不在连对keys中
                         && hlszkeys.IndexOf(key) == -1)//不在core合理顺中
                        {
                            // A free pair gives both kickers.
                            AddIntNumToList(outInts, cardsDict[key][0]);
                            AddIntNumToList(outInts, cardsDict[key][1]);
                            break;//直接签退
                        }
                    }
                }
                if (outInts.Count == 0)
                {
                    for (int s = 0; s < hlszs2.Count; s++)
                    {
                        foreach (int key in hlszs2[s])
                        {
                            // Lone cards of runs flagged true, up to two.
                            if (key != _exceptCard && outInts.Count < 2 && cardsStat[key] == 1 && zhaStateList[s])//灵活查找，只有不是炸弹的顺子才灵活参与
                            {
                                AddIntNumToList(outInts, cardsDict[key][0]);
                            }
                        }
                    }
                    for (int sc = 0; sc < 2; sc++)//查找单牌、对牌、三张、四张，花色顺子中
                    {
                        if (outInts.Count < 2)
                        {
                            for (int s = 0; s < hlszs2.Count; s++)
                            {
                                foreach (int key in hlszs2[s])
                                {
                                    if (key != _exceptCard && outInts.Count < 2 && cardsStat[key] == sc + 2 && zhaStateList[s])//灵活查找，只有不是炸弹的顺子才灵活参与
                                    {
                                        // With none yet, both cards of the key; with one, its
                                        // first card only.
                                        if (outInts.Count == 0)
                                        {
                                            AddIntNumToList(outInts, cardsDict[key][0]);
                                            AddIntNumToList(outInts, cardsDict[key][1]);
                                            // break leaves only the current run; the outInts.Count
                                            // < 2 test stops adds from the other runs.
                                            break;//直接签退
                                        }
                                        else if (outInts.Count == 1)
                                        {
                                            AddIntNumToList(outInts, cardsDict[key][0]);
                                            break;//直接签退
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                if (outInts.Count == 0)
                {
                    foreach (int key in cardkeys)
                    {
                        // Two cards of a free triple.
                        if (key != _exceptCard
                            && cardsStat[key] == 3//该牌有3张
                            && ldkeys.IndexOf(key) == -1//不在连对keys中
                            && fjkeys.IndexOf(key) == -1//不在飞机keys中
                             && hlszkeys.IndexOf(key) == -1)//不在core合理顺中
                        {
                            AddIntNumToList(outInts, cardsDict[key][0]);
                            AddIntNumToList(outInts, cardsDict[key][1]);
                            break;//直接签退
                        }
                    }
                }
                if (outInts.Count == 0)
                {
                    //先找对
                    for (int sc = 0; sc < 2; sc++)//加入花色顺子拆开添加顺子
                    {
                        for (int s = 0; s < hlszs2.Count; s++)
                        {
                            foreach (int key in hlszs2[s])
                            {
                                // Runs flagged false, two-card keys then three-card keys.
                                if (key != _exceptCard && outInts.Count < 2 && cardsStat[key] == sc + 2 && !zhaStateList[s])//不灵活查找，拆掉顺子
                                {
                                    if (outInts.Count == 0)
                                    {
                                        AddIntNumToList(outInts, cardsDict[key][0]);
                                        AddIntNumToList(outInts, cardsDict[key][1]);
                                        break;//直接签退
                                    }
                                    else if (outInts.Count == 1)
                                    {
                                        AddIntNumToList(outInts, cardsDict[key][0]);
                                        break;//直接签退
                                    }
                                }
                            }
                        }
                    }
                    for (int s = 0; s < hlszs2.Count; s++)//加入花色顺子拆开添加顺子
                    {
                        foreach (int key in hlszs2[s])
                        {
                            // Lone cards of runs flagged false, at most one per run and two in
                            // all.
                            if (key != _exceptCard && outInts.Count < 2 && cardsStat[key] == 1 && !zhaStateList[s])//不灵活查找，拆掉顺子
                            {
                                AddIntNumToList(outInts, cardsDict[key][0]);
                                break;//直接签退
                            }
                        }
                    }
                }
                //不完全对的行为  哪怕卡牌有1，也可以拆出对牌
                if (outInts.Count == 0)
                {
                    // Pair-run keys with two cards, then three-card ones.
                    foreach (int key in ldkeys)
                    {
                        if (key != _exceptCard && cardsStat[key] == 2)
                        {
                            AddIntNumToList(outInts, cardsDict[key][0]);
                            AddIntNumToList(outInts, cardsDict[key][1]);
                            break;//直接签退
                        }
                    }
                }
                if (outInts.Count == 0)
                {
                    foreach (int key in ldkeys)
                    {
                        if (key != _exceptCard && cardsStat[key] == 3)
                        {
                            AddIntNumToList(outInts, cardsDict[key][0]);
                            AddIntNumToList(outInts, cardsDict[key][1]);
                            break;//直接签退
                        }
                    }
                }
                // Plane triples last.
                if (outInts.Count == 0)
                {
                    foreach (int key in fjkeys)
                    {
                        if (key != _exceptCard && cardsStat[key] == 3)
                        {
                            AddIntNumToList(outInts, cardsDict[key][0]);
                            AddIntNumToList(outInts, cardsDict[key][1]);
                            break;//直接签退
                        }
                    }
                }
            }
            else if (haveInts.Count == 1)
            {
                // One lone card: it is kept, and one more card is sought through the same sources
                // in the same order.
                outInts.Add(haveInts[0]);
                if (outInts.Count == 1)
                {

                    // First card of a free pair.
                    foreach (int key in cardkeys)
                    {
                        if (key != _exceptCard
                        && cardsStat[key] == 2 //该牌有2张
                        && ldkeys.IndexOf(key) == -1//不在连对keys中
                         && hlszkeys.IndexOf(key) == -1)//不在core合理顺中
                        {
                            AddIntNumToList(outInts, cardsDict[key][0]);
                            break;//直接签退
                        }
                    }
                }
                if (outInts.Count == 1)
                {
                    for (int s = 0; s < hlszs2.Count; s++)
                    {
                        foreach (int key in hlszs2[s])
                        {
                            if (key != _exceptCard && outInts.Count < 2 && cardsStat[key] == 1 && zhaStateList[s])//灵活查找，只有不是炸弹的顺子才灵活参与
                            {
                                AddIntNumToList(outInts, cardsDict[key][0]);
                                break;//直接签退
                            }
                        }
                    }
                    for (int sc = 0; sc < 2; sc++)//查找单牌、对牌、三张、四张，花色顺子中
                    {
                        if (outInts.Count == 1)
                        {
                            for (int s = 0; s < hlszs2.Count; s++)
                            {
                                foreach (int key in hlszs2[s])
                                {
                                    if (key != _exceptCard && outInts.Count < 2 && cardsStat[key] == sc + 2 && zhaStateList[s])//灵活查找，只有不是炸弹的顺子才灵活参与
                                    {
                                        AddIntNumToList(outInts, cardsDict[key][0]);
                                        break;//直接签退
                                    }
                                }
                            }
                        }
                    }
                }
                if (outInts.Count == 1)
                {
                    foreach (int key in cardkeys)
                    {
                        if (key != _exceptCard
                            && cardsStat[key] == 3//该牌有3张
                            && ldkeys.IndexOf(key) == -1//不在连对keys中
                            && fjkeys.IndexOf(key) == -1//不在飞机keys中
                             && hlszkeys.IndexOf(key) == -1)//不在core合理顺中
                        {
                            AddIntNumToList(outInts, cardsDict[key][0]);
                            break;//直接签退
                        }
                    }
                }
                // Runs flagged false, two-card keys then three-card keys, one card.
                for (int sc = 0; sc < 2; sc++)//加入花色顺子拆开添加顺子
                {
                    if (outInts.Count == 1)
                    {
                        for (int s = 0; s < hlszs2.Count; s++)
                        {
                            foreach (int key in hlszs2[s])
                            {
                                if (key != _exceptCard && outInts.Count < 2 && cardsStat[key] == sc + 2 && !zhaStateList[s])//不灵活查找，拆掉顺子
                                {
                                    AddIntNumToList(outInts, cardsDict[key][0]);
                                    break;//直接签退
                                }

                            }
                        }
                    }
                }
                if (outInts.Count == 1)
                {
                    for (int s = 0; s < hlszs2.Count; s++)
                    {
                        foreach (int key in hlszs2[s])
                        {
                            if (key != _exceptCard && outInts.Count < 2 && cardsStat[key] == 1 && !zhaStateList[s])//不灵活查找，拆掉顺子
                            {
                                AddIntNumToList(outInts, cardsDict[key][0]);
                                break;//直接签退
                            }
                        }
                    }
                }
                //不完全对的行为  哪怕卡牌有1，也可以拆出对牌
                if (outInts.Count == 1)
                {
                    foreach (int key in ldkeys)
                    {
                        if (key != _exceptCard && cardsStat[key] == 2)
                        {
                            AddIntNumToList(outInts, cardsDict[key][0]);
                            break;//直接签退
                        }
                    }
                    if (outInts.Count == 1)
                    {
                        foreach (int key in ldkeys)
                        {
                            if (key != _exceptCard && cardsStat[key] == 3)
                            {
                                AddIntNumToList(outInts, cardsDict[key][0]);
                                break;//直接签退
                            }
                        }
                    }
                }
                // Plane triples give the last card.
                if (outInts.Count == 1)
                {
                    foreach (int key in cardkeys)
                    {
                        if (key != _exceptCard && cardsStat[key] == 3 && fjkeys.IndexOf(key) != -1)
                        {
                            AddIntNumToList(outInts, cardsDict[key][0]);
                            break;//直接签退
                        }
                    }
                }
            }
            else
            {
                // Two lone cards found: they are the kickers.
                outInts.Add(haveInts[0]);
                outInts.Add(haveInts[1]);
            }
            // Holds 0, 1 or 2 cards; GetSiDai2danTipBySort needs two.
            return outInts;
        }

        /// <summary>
        /// 排序型四带二单张
        /// </summary>
        /// <param name="cardsDict"></param>
        /// <param name="cardsStat"></param>
        /// <param name="cardkeys"></param>
        /// <param name="cardvalue"></param>
        /// <returns></returns>
        public static List<List<int>> GetSiDai2danTipBySort(Dictionary<int, List<int>> cardsDict, Dictionary<int, int> cardsStat, List<int> cardkeys, int cardvalue)
        {
            // Four plus two single kickers, then bombs.
            List<List<int>> tips = new List<List<int>>();
            List<int> tip = new List<int>();

            foreach (int key in cardkeys)
            {
                // Exactly four cards of a key above cardvalue.
                if (cardsStat[key] == 4 && key > cardvalue)
                {
                    tip = choiceDanzhangForSidai(cardsDict, cardsStat, cardkeys, key);
                    // Two kickers, neither of the four's own key.
                    if (tip.Count >= 2 && key != TALVARIOCardHelperVersion2.GetCardKey(tip[0]) && key != TALVARIOCardHelperVersion2.GetCardKey(tip[1]))//添加4带有牌值
                    {
                        List<int> tip3 = new List<int>();
                        tip3.Add(cardsDict[key][0]);
                        tip3.Add(cardsDict[key][1]);
                        tip3.Add(cardsDict[key][2]);
                        tip3.Add(cardsDict[key][3]);
                        tip3.Add(tip[0]);
                        tip3.Add(tip[1]);
                        tips.Add(tip3);
                    }
                }
            }
            // Bombs follow, including the four just used with kickers.
            List<List<int>> zhatips = GetAllZha(cardkeys, cardsDict, cardsStat, new List<int>());
            foreach (List<int> lt in zhatips)
            {
                tips.Add(lt);
            }
            return tips;
        }

        /// <summary>
        /// 四带二对、三带二的对牌
        /// </summary>
        /// <param name="_cardsDict"></param>
        /// <param name="_cardsStat"></param>
        /// <param name="_cardkeys"></param>
        /// <param name="_exceptCard"></param>
        /// <returns></returns>
        public static List<int> choiceDuiForSidaiOrSidai(Dictionary<int, List<int>> _cardsDict, Dictionary<int, int> _cardsStat, List<int> _cardkeys, int _exceptCard, bool isSandai)
        {
            // isSandai true removes three cards and wants one pair (2 cards); false removes four
            // and wants two pairs (4 cards).
            int exceptCount = isSandai ? 3 : 4;
            int outCount = isSandai ? 2 : 4;
            List<int> outInts = new List<int>();
            Dictionary<int, List<int>> cardsDict = GameUtils.Clone(_cardsDict);
            Dictionary<int, int> cardsStat = GameUtils.Clone(_cardsStat);
            List<int> cardkeys = GameUtils.Clone(_cardkeys);
            //开始将其余的卡片重新整理
            if (cardsStat[_exceptCard] < exceptCount)//三带二去除出牌的3张，四带二是4张
            {
                // Too few cards of _exceptCard gives an empty list.
                return outInts;
            }
            cardsStat[_exceptCard] -= exceptCount;
            if (cardsStat[_exceptCard] == 0)
            {
                cardsDict.Remove(_exceptCard);
                cardkeys.Remove(_exceptCard);
            }
            else
            {
                cardsDict[_exceptCard].RemoveRange(0, exceptCount);
            }
            //结束将其余的卡片重新整理
            List<int> hlszkeys = new List<int>();//合理的顺子
            List<List<int>> bhlsz = new List<List<int>>();//不合理的顺子
            List<List<int>> hlszs = TALVARIOCardHelperVersion2.GetHeliShunziKeys(cardkeys, cardsDict, out bhlsz, out hlszkeys);
            List<bool> zhaStateList;//顺子的炸弹状态
            List<List<int>> hlszs2 = TALVARIOCardHelperVersion2.GetShunziKeyList(hlszkeys, cardsStat, out zhaStateList);//避开顺子所占炸弹牌
            List<int> ldkeys = new List<int>();//组成连对的key
            List<List<int>> lds = TALVARIOCardHelperVersion2.GetLianduis(cardkeys, cardsDict, cardsStat, out ldkeys);//避开连对所占炸弹牌
            List<int> fjkeys = new List<int>();//组成飞机的key
            List<List<int>> fjs = TALVARIOCardHelperVersion2.GetFeijis(cardkeys, cardsDict, cardsStat, out fjkeys);//避开飞机所占炸弹牌
            //开始判断2：找对牌
            foreach (int key in cardkeys)
            {
                // Checked before each key; each pass adds two cards of one key, so the list never
                // grows past outCount.
                if (outInts.Count == outCount)//打出去和outCount相等时候直接done
                {
                    break;
                }
                // Free pairs outside pair runs and accepted straights; no pass here tests
                // _exceptCard, so callers compare kicker keys with the main key.
                if (cardsStat[key] == 2 && ldkeys.IndexOf(key) == -1 && hlszkeys.IndexOf(key) == -1)//不在连对中且不在顺子中
                {
                    AddIntNumToList(outInts, cardsDict[key][0]);
                    AddIntNumToList(outInts, cardsDict[key][1]);
                }
            }
            //结束判断2
            //开始判断3：找姿势不好的对牌 先单张查找
            if (outInts.Count < outCount)
            {
                //先找对
                for (int sc = 0; sc < hlszs2.Count; sc++)//查找对牌、三张、四张，花色顺子中
                {
                    foreach (int key in hlszs2[sc])
                    {
                        if (outInts.Count == outCount)
                        {
                            break;
                        }
                        // Pairs of runs flagged true.
                        if (cardsStat[key] == 2 && zhaStateList[sc])//灵活查找
                        {
                            AddIntNumToList(outInts, cardsDict[key][0]);
                            AddIntNumToList(outInts, cardsDict[key][1]);
                        }
                    }
                }
            }
            if (outInts.Count < outCount)
            {
                for (int sc = 0; sc < hlszs2.Count; sc++)//加入拆炸弹行为
                {
                    foreach (int key in hlszs2[sc])
                    {
                        if (outInts.Count == outCount)
                        {
                            break;
                        }
                        // Three-card keys of runs flagged true give two cards.
                        if (cardsStat[key] == 3 && zhaStateList[sc])//灵活查找
                        {
                            AddIntNumToList(outInts, cardsDict[key][0]);
                            AddIntNumToList(outInts, cardsDict[key][1]);
                        }
                    }
                }
            }
            if (outInts.Count < outCount)
            {
                foreach (int key in cardkeys)
                {
                    if (outInts.Count == outCount)//打出去和outCount相等时候直接done
                    {
                        break;
                    }
                    // Free triples give two cards.
                    if (cardsStat[key] == 3 && ldkeys.IndexOf(key) == -1 && fjkeys.IndexOf(key) == -1 && hlszkeys.IndexOf(key) == -1)//加入拆炸弹行为
                    {
                        AddIntNumToList(outInts, cardsDict[key][0]);
                        AddIntNumToList(outInts, cardsDict[key][1]);
                    }
                }
            }
            if (outInts.Count < outCount)
            {
                for (int sc = 0; sc < hlszs2.Count; sc++)//查找对牌、三张、四张，花色顺子中
                {
                    foreach (int key in hlszs2[sc])
                    {
                        if (outInts.Count == outCount)
                        {
                            break;
                        }
                        // Three-card keys of runs flagged false come before two-card ones.
                        if (cardsStat[key] == 3 && !zhaStateList[sc])//不灵活查找，拆掉顺子(查找三张)
                        {
                            //顺子里取三张数据
                            AddIntNumToList(outInts, cardsDict[key][0]);
                            AddIntNumToList(outInts, cardsDict[key][1]);
                        }
                    }
                }
            }
            if (outInts.Count < outCount)
            {
                for (int sc = 0; sc < hlszs2.Count; sc++)//查找对牌、三张、四张，花色顺子中
                {
                    foreach (int key in hlszs2[sc])
                    {
                        if (outInts.Count == outCount)
                        {
                            break;
                        }
                        if (cardsStat[key] == 2 && !zhaStateList[sc])//不灵活查找，拆掉顺子(查找对牌)
                        {
                            //顺子里取对牌数据
                            AddIntNumToList(outInts, cardsDict[key][0]);
                            AddIntNumToList(outInts, cardsDict[key][1]);
                        }
                    }
                }
            }
            //不完全对的行为  哪怕卡牌有1，也可以拆出对牌
            if (outInts.Count < outCount)
            {
                // Pair-run keys, two-card then three-card.
                foreach (int key in ldkeys)
                {
                    if (outInts.Count == outCount)
                    {
                        break;
                    }
                    if (cardsStat[key] == 2)
                    {
                        AddIntNumToList(outInts, cardsDict[key][0]);
                        AddIntNumToList(outInts, cardsDict[key][1]);
                    }
                }
            }
            if (outInts.Count < outCount)
            {
                foreach (int key in ldkeys)
                {
                    if (outInts.Count == outCount)
                    {
                        break;
                    }
                    if (cardsStat[key] == 3)
                    {
                        AddIntNumToList(outInts, cardsDict[key][0]);
                        AddIntNumToList(outInts, cardsDict[key][1]);
                    }
                }
            }
            // Plane triples last; the list may end short of outCount.
            if (outInts.Count < outCount && fjs.Count > 0)
            {
                foreach (int key in fjkeys)
                {
                    if (outInts.Count == outCount)
                    {
                        break;
                    }
                    if (cardsStat[key] == 3)
                    {
                        AddIntNumToList(outInts, cardsDict[key][0]);
                        AddIntNumToList(outInts, cardsDict[key][1]);
                    }
                }
            }
            //结束判断3
            return outInts;
        }

        /// <summary>
        /// 排序型四带二对子 4
        /// </summary>
        /// <param name="cardsDict"></param>
        /// <param name="cardsStat"></param>
        /// <param name="cardkeys"></param>
        /// <param name="cardvalue"></param>
        /// <returns></returns>
        public static List<List<int>> GetSiDai2duiTipBySort(Dictionary<int, List<int>> cardsDict, Dictionary<int, int> cardsStat, List<int> cardkeys, int cardvalue)
        {
            // Four plus two pairs, then bombs.
            List<List<int>> tips = new List<List<int>>();
            List<int> tip = new List<int>();
            foreach (int key in cardkeys)
            {
                if (cardsStat[key] == 4 && key > cardvalue)
                {
                    // false selects the four-removed, four-kicker mode.
                    tip = choiceDuiForSidaiOrSidai(cardsDict, cardsStat, cardkeys, key, false);
                    // tip[0] and tip[2] are the first cards of the two pairs, since each pass adds
                    // a key's two cards together; neither may share the four's key.
                    if (tip.Count >= 4 && key != TALVARIOCardHelperVersion2.GetCardKey(tip[0]) && key != TALVARIOCardHelperVersion2.GetCardKey(tip[2]))//添加4带有牌值
                    {
                        List<int> tip3 = new List<int>();
                        tip3.Add(cardsDict[key][0]);
                        tip3.Add(cardsDict[key][1]);
                        tip3.Add(cardsDict[key][2]);
                        tip3.Add(cardsDict[key][3]);
                        tip3.Add(tip[0]);
                        tip3.Add(tip[1]);
                        tip3.Add(tip[2]);
                        tip3.Add(tip[3]);
                        tips.Add(tip3);
                    }
                }
            }
            List<List<int>> zhatips = GetAllZha(cardkeys, cardsDict, cardsStat, new List<int>());
            foreach (List<int> lt in zhatips)
            {
                tips.Add(lt);
            }
            return tips;
        }

        /// <summary>
        ///  获取所有炸弹
        /// </summary>
        /// <param name="cardKeys"></param>
        /// <param name="cardsDict"></param>
        /// <param name="cardsStat"></param>
        /// <param name="upcards"></param>
        /// <returns></returns>
        public static List<List<int>> GetAllZha(List<int> cardKeys, Dictionary<int, List<int>> cardsDict, Dictionary<int, int> cardsStat, List<int> upcards)
        {
            // A key needs at least this many cards to count as a bomb.
            int autoZhaCount = 4;//此处容器命名为：索引开始产生炸弹数量
            // Keys that hold a bomb, ascending.
            List<int> handCardZha = new List<int>();
            List<List<int>> zhaCardsList = new List<List<int>>();//炸弹列表
            // Cards of 52/53 held, valued together after the loop.
            List<int> haveWangFire = new List<int>();//存在的王炸弹
            //上家出牌的牌值
            Dictionary<int, List<int>> cardsDictUpcard;//变数来源
            Dictionary<int, int> cardsStatUpcard;//变数来源
            List<int> cardkeysUpcard;//变数来源
            // upcards is grouped the same way; its value is the bar every bomb must exceed.
            GetCardsInfo(upcards, out cardsDictUpcard, out cardsStatUpcard, out cardkeysUpcard);
            // An empty upcards gives the bar 1, as GetCardSortValue returns for an empty list, so
            // any bomb qualifies.
            int outCardsSortValue = GetCardSortValue(upcards, cardsStatUpcard);
            int checkOutCardsSortValue = 0;

            for (int i = 0; i < cardKeys.Count; ++i)//创建炸弹
            {
                int k = cardKeys[i];
                //找到炸弹
                if (cardsStat[k] >= autoZhaCount)
                {
                    handCardZha.Add(k);//索引加炸弹数量
                    // All of the key's cards form the bomb: five cards of a key give a five-card
                    // bomb.
                    List<int> cards = new List<int>();
                    foreach (int intcard in cardsDict[k])
                    {
                        cards.Add(intcard);
                    }
                    // Example: four cards of key 7 are valued 4 * 1000 + 4 * 100 + 7 = 4407.
                    checkOutCardsSortValue = GetCardSortValue(cards, cardsStat);
                    if (outCardsSortValue < checkOutCardsSortValue)
                    {
                        zhaCardsList.Add(cards);
                    }
                }
                else if (k >= TALVARIOCardHelperVersion2.CARDKEYXW)
                {
                    // 52/53 holding fewer than four cards each are collected for the pair check.
                    foreach (int intcard in cardsDict[k]) haveWangFire.Add(intcard);
                }
            }
            // No 52/53 gives an empty list, value 1; one alone is valued 1; both give 5000.
            // Against a bar of 1 only the full pair is added.
            checkOutCardsSortValue = GetCardSortValue(haveWangFire, cardsStat);
            if (outCardsSortValue < checkOutCardsSortValue)
            {
                zhaCardsList.Add(haveWangFire);
            }
            //连炸弹
            for (int i = 0; i < handCardZha.Count; ++i)
            {
                // Consecutive bomb keys: for each start, lengths from all bomb keys down to 2.
                for (int j = handCardZha.Count; j >= 2; --j)
                {
                    // Top below CARDKEYE, window inside the list, and consecutive keys, tested on
                    // the ascending bomb keys.
                    if (handCardZha[i] + j - 1 < TALVARIOCardHelperVersion2.CARDKEYE && i + j - 1 < handCardZha.Count && handCardZha[i + j - 1] == handCardZha[i] + j - 1)
                    {
                        List<int> cards = new List<int>();
                        int mincountZha = cardsDict[handCardZha[i]].Count;
                        // equalZha needs every key in the run to hold as many cards as the first;
                        // runs with mixed counts are left to GetLianZhaChai.
                        bool equalZha = true;
                        for (int l = 0; l < j; ++l)
                        {
                            if (mincountZha != cardsDict[handCardZha[i] + l].Count)
                            {
                                equalZha = false;
                            }
                            foreach (int intcard in cardsDict[handCardZha[i] + l])
                            {
                                cards.Add(intcard);
                            }
                        }
                        // Example: keys 5 and 6 with four cards each give eight cards; the
                        // eight-card rule values them 6000 + 5 = 6005, above any single four-card
                        // bomb.
                        checkOutCardsSortValue = GetCardSortValue(cards, cardsStat);
                        if (equalZha && outCardsSortValue < checkOutCardsSortValue)
                        {
                            zhaCardsList.Add(cards);
                        }
                    }
                }
            }
            // Ascending by value, weakest first: the comparator returns value(a) - value(b).
            zhaCardsList.Sort((List<int> a, List<int> b) => {
                int bz = GetCardSortValue(a, cardsStat);
                int az = GetCardSortValue(b, cardsStat);
                return bz - az;
            });
            // Fallback when nothing passed the bar but two or more bomb keys exist; with an empty
            // upcards each bomb key already passes, so this path needs a non-empty upcards.
            if (zhaCardsList.Count < 1 && handCardZha.Count >= 2)
            {
                zhaCardsList = GetLianZhaChai(cardKeys, cardsDict, cardsStat, outCardsSortValue);
            }

            return zhaCardsList;
        }

        /// <summary>
        /// 获取连炸弹连拆牌，如 1111 2222 43334算43334是连炸弹连拆牌，要求大小冲突的（如4达到炸弹了3没有达到炸弹）
        /// </summary>
        /// <returns></returns>
        public static List<List<int>> GetLianZhaChai(List<int> cardKeys, Dictionary<int, List<int>> cardsDict, Dictionary<int, int> cardsStat, int outCardsSortValue)
        {
            // Unlike GetAllZha, runs whose keys hold different counts are trimmed to the smallest
            // count.
            int autoZhaCount = 4;//此处容器命名为：索引开始产生炸弹数量
            List<List<int>> zhaCardsList = new List<List<int>>();//炸弹列表
            // Keys holding four or more cards, ascending.
            List<int> handCardZha = new List<int>();
            for (int i = 0; i < cardKeys.Count; ++i)//创建炸弹
            {
                int k = cardKeys[i];
                if (cardsStat[k] >= autoZhaCount)
                {
                    handCardZha.Add(k);//索引加炸弹数量
                }
            }
            for (int i = 0; i < handCardZha.Count; ++i)
            {
                for (int j = handCardZha.Count; j >= 2; --j)
                {
                    // Same window tests as the bomb runs in GetAllZha.
                    if (handCardZha[i] + j - 1 < TALVARIOCardHelperVersion2.CARDKEYE && i + j - 1 < handCardZha.Count && handCardZha[i + j - 1] == handCardZha[i] + j - 1)
                    {
                        //所有大于炸弹的都拿建立炸弹
                        int mincountZha = cardsDict[handCardZha[i]].Count;
                        List<int> tempCards = new List<int>();
                        for (int l = 0; l < j; ++l)
                        {
                            List<int> cardTemp = cardsDict[handCardZha[i] + l];
                            // mincountZha ends as the smallest count in the run: keys 5 (five
                            // cards) and 6 (four) give 4.
                            mincountZha = mincountZha > cardTemp.Count ? cardTemp.Count : mincountZha;
                        }
                        for (int l = 0; l < j; ++l)
                        {
                            for (int n = 0; n < mincountZha; ++n)
                            {
                                // The first mincountZha cards of each key, key by key.
                                tempCards.Add(cardsDict[handCardZha[i] + l][n]);
                            }
                        }

                        // isCaiZhaDan makes countSum the smallest count in the run. Example: keys
                        // 5, 6, 7 holding 5, 4, 4 cards trim to 12 cards valued 12000 + 4 * 100 +
                        // 5 = 12405.
                        if (GetCardSortValue(tempCards, cardsStat, true) > outCardsSortValue)
                        {
                            zhaCardsList.Add(tempCards);
                        }
                    }
                }
            }
            // Ascending by value, weakest first.
            zhaCardsList.Sort((List<int> a, List<int> b) => {
                int bz = GetCardSortValue(a, cardsStat, true);
                int az = GetCardSortValue(b, cardsStat, true);
                return bz - az;
            });
            return zhaCardsList;
        }

        /// <summary>
        /// 获取牌的匹配值
        /// </summary>
        /// <param name="i"></param>
        /// <param name="cardsStat"></param>
        /// <param name="isCaiZhaDan"></param>
        /// <returns></returns>
        public static int GetCardSortValue(List<int> i, Dictionary<int, int> cardsStat, bool isCaiZhaDan = false)
        {
            // An empty list is worth 1, the bar GetAllZha uses when upcards is empty.
            if (i.Count < 1) return 1;
            int value = 0;
            // The first card's key stands for the group, so the deciding key has to come first in
            // the list.
            int key = TALVARIOCardHelperVersion2.GetCardKey(i[0]);
            // The hand's count for that key, which for a whole bomb equals the group's size.
            int countSum = cardsStat[key];
            if (isCaiZhaDan)
            {
                // For trimmed runs the smallest count in the group replaces the first key's count.
                countSum = GetStarCount(i, cardsStat);//获取牌星数
            }
            // Card count dominates, then the per-key count, then the key: four 7s → 4407, five 9s
            // → 5509.
            value = i.Count * 1000 + countSum * 100 + key;
            if (i.Count == 8)
            {
                if (cardsStat[key] == 8) //两个炸弹
                {
                    // Eight cards of one key give 12500 + key.
                    value = 12500 + key;
                }
                else
                {
                    // Eight cards over several keys give 6000 + key, so two joined four-card bombs
                    // from key 5 make 6005.
                    value = 6000 + key;
                }
            }
            // A group led by 52 or 53 gets a fixed value by size: 1 → 1, 2 → 5000, 3 → 10000, 4 →
            // 12550; other sizes keep the value above. The pair thus beats any four-card bomb (at
            // most 4415) but not a five-card one (5503 and up).
            if (key > 51)
            {
                switch (i.Count)
                {
                    case 1:
                        value = 1;
                        break;
                    case 2:
                        value = 5000;
                        break;
                    case 3:
                        value = 10000;
                        break;
                    case 4:
                        value = 12550;
                        break;
                    default:
                        break;
                }
            }
            return value;
        }

        /// <summary>
        /// 获取牌星数
        /// </summary>
        /// <param name="cards"></param>
        /// <param name="cardsStat"></param>
        /// <returns></returns>
        public static int GetStarCount(List<int> cards, Dictionary<int, int> cardsStat)
        {
            // Starts above any count, so an empty list returns 100.
            int min = 100;
            int lastKey = -1;
            int key = -1;
            foreach (int i in cards)
            {
                key = TALVARIOCardHelperVersion2.GetCardKey(i);
                // A key is looked up only when it differs from the previous card's key, so cards
                // grouped by key are read once per key.
                if (lastKey != key)
                {
                    min = cardsStat[key] < min ? cardsStat[key] : min;
                    lastKey = key;
                }
            }
            // Smallest count held for any key in cards: counts 5, 4 and 4 give 4.
            return min;
        }

        /// <summary>
        /// 获取手牌信息缓存
        /// </summary>
        /// <param name="allcards"></param>
        /// <param name="cardsDict"></param>
        /// <param name="cardsStat"></param>
        /// <param name="cardkeys"></param>
        public static void GetCardsInfo(List<int> allcards, out Dictionary<int, List<int>> cardsDict, out Dictionary<int, int> cardsStat, out List<int> cardkeys)
        {
            // Same grouping as Tips, but cardkeys stays in first-seen order; GetAllZha uses it for
            // upcards.
            int cardkey = 0;
            cardsDict = new Dictionary<int, List<int>>();
            cardsStat = new Dictionary<int, int>();
            cardkeys = new List<int>();
            foreach (int tempkey in allcards)//统计出来，cardsDict为手上牌Key的列表的字典
            {
                //非王牌
                //按键值分类
                cardkey = tempkey % TALVARIOCardHelperVersion2.CARDKEYk + 1;
                if (tempkey > 51)
                {
                    cardkey = tempkey;
                }
                else
                {
                    cardkey = tempkey % TALVARIOCardHelperVersion2.CARDKEYk + 1;//都不是的话就是其他牌
                }
                if (cardkey < 3)
                {
                    cardkey += TALVARIOCardHelperVersion2.CARDKEYk;
                }
                if (!cardsDict.ContainsKey(cardkey))
                {
                    cardsDict.Add(cardkey, new List<int>());
                    cardsStat.Add(cardkey, 0);
                    cardkeys.Add(cardkey);
                }
                // Every raw value is appended, so repeats count separately.
                cardsDict[cardkey].Add(tempkey);
                cardsStat[cardkey] += 1;
            }
        }

        /// <summary>
        /// 查看玩家是否存在两个王
        /// </summary>
        /// <param name="cardsStat"></param>
        /// <returns></returns>
        public static bool CheckWangFire(Dictionary<int, int> cardsStat)
        {
            int caseNum = 0;
            // Counts keys above CARDKEYE (15); the grouping produces only 52 and 53 there, so more
            // than one means both are held.
            foreach (int key in cardsStat.Keys)
            {
                if (key > CARDKEYE)
                {
                    caseNum+=1;
                }
            }
            return caseNum > 1;
        }
    }
}
