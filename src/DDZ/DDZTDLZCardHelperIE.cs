/*
 * Works out, on a worker thread, the card combinations from a hand that can answer the previous
 * play, and hands them back through a coroutine. Tips waits until no earlier scan is in progress,
 * copies its arguments into static fields, resets allTips and starts THTips on a new thread. It
 * then yields each step until THTips clears isRunning. THTips splits the hand into normal and wild
 * cards, groups each by rank, rates the previous play with DDZTDLZCardHelperVersion2.GetCardsValue
 * and picks a tip search by the played type. Callers read allTips once the enumerator has
 * finished.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;

namespace DDZ
{
    public  class DDZTDLZCardHelperIE
    {
        #region 牌提示
        /// <summary>
        /// Result of the latest scan. It is replaced at the start of each Tips call and then
        /// written by the worker thread, so it is only complete after Tips has finished.
        /// </summary>
        public static List<List<int>> allTips;
        /// <summary>
        /// Inputs copied in by Tips for THTips to read on the worker thread.
        /// </summary>
        static List<int> allcards;
        static List<int> upcards;
        static int outedCardType;

        /// <summary>
        /// 多线程扫描 牌型提示
        /// </summary>
        /// <param name="allcards"></param>
        /// <param name="upcards"></param>
        /// <param name="outedCardType"></param>
        /// <returns></returns>
        public static IEnumerator Tips(List<int> allcards, List<int> upcards, int outedCardType)
        {
            // Also waits out the gap in which an earlier scan's thread has finished but its Tips
            // call has not yet cleared runningTh.
            while (isRunning || runningTh != null)
            {
                yield return null;
            }
            // Claimed at once, so another Tips call resumed in the same frame keeps waiting.
            isRunning = true;
            yield return null;
            DDZTDLZCardHelperIE.allcards = allcards;
            DDZTDLZCardHelperIE.upcards = upcards;
            DDZTDLZCardHelperIE.outedCardType = outedCardType;
            // A fresh list, so a type with no case in THTips ends with no tips instead of the
            // previous scan's tips.
            allTips = new List<List<int>>();

            isRunning = true;
            runningTh = new Thread(THTips);
            runningTh.Start();
            while (isRunning)
            {
                yield return null;
            }
            // Clearing the thread reference lets the next waiting Tips call proceed.
            runningTh = null;
        }


        //赖子版的  求 提示牌型
        static void THTips()
        {
            //赖子版求牌提示 的方式    
            //只存牌型花色
            Dictionary<int, List<int>> allcardsDict = new Dictionary<int, List<int>>();//所有牌的数值变花色
            //牌型数量集合
            Dictionary<int, int> cardsStat = new Dictionary<int, int>();
            List<int> cardsValueList = new List<int>();

            Dictionary<int, List<int>> LaiAllcardsDict = new Dictionary<int, List<int>>();//所有牌的数值变花色
            //牌型数量集合
            Dictionary<int, int> LaicardsStat = new Dictionary<int, int>();
            List<int> LaicardsValueList = new List<int>();

            List<int> normalCard = new List<int>();     // 正常牌
            List<int> laiCard = new List<int>();        // 赖子牌

            int cardvalue = 0;//牌值

            foreach (var item in allcards)
            {
                // Keys above 53 are wild cards: their rank comes from GetLzKeyValue, and they are
                // kept in their own dictionaries and in laiCard, apart from the normal cards.
                if (item > 53)  // 赖子牌
                {
                    cardvalue = DDZTDLZCardHelperVersion2.GetLzKeyValue(item);
                         
                    if (!LaiAllcardsDict.ContainsKey(cardvalue))
                    {
                        LaiAllcardsDict.Add(cardvalue, new List<int>());
                        LaicardsStat.Add(cardvalue, 0);
                        LaicardsValueList.Add(cardvalue);

                    }
                    LaiAllcardsDict[cardvalue].Add(item);
                    LaicardsStat[cardvalue] += 1;
                    laiCard.Add(item);
                    continue;
                }
                else
                {
                    // Same mapping as in DDZTDLZCardHelper: keys 52 and 53 keep their value, and
                    // every other key becomes key % 13 + 1, with 1 and 2 lifted to 14 and 15.
                    cardvalue = (item % 13) + 1;
                    if (item > 51)
                    {
                        cardvalue =  item;
                    }
                    else
                    {
                        cardvalue = (item % 13) + 1;
                    }
                        

                    if (cardvalue < 3)
                    {
                        cardvalue += 13;
                    }
                    if (!allcardsDict.ContainsKey(cardvalue))
                    {
                        allcardsDict.Add(cardvalue, new List<int>());
                        cardsStat.Add(cardvalue, 0);
                        cardsValueList.Add(cardvalue);

                    }
                    allcardsDict[cardvalue].Add(item);
                    cardsStat[cardvalue] += 1;
                }

            }

            cardsValueList.Sort();
            // Both wild-card lists are ordered by comparing GetLzKeyValue of their entries, lowest
            // first.
            LaicardsValueList.Sort((x, y) => DDZTDLZCardHelperVersion2.GetLzKeyValue(x) - DDZTDLZCardHelperVersion2.GetLzKeyValue(y));
            laiCard.Sort((x, y) => DDZTDLZCardHelperVersion2.GetLzKeyValue(x) - DDZTDLZCardHelperVersion2.GetLzKeyValue(y));

            // Strength of the previous play, worked out from its cards and its type, then passed
            // to every search below.
            int UpCardsValue = DDZTDLZCardHelperVersion2.GetCardsValue(upcards, outedCardType); // 拿到上家的牌
            QDebug.LogError("上家出牌的牌力值:---->>  " + UpCardsValue.ToString());

            // Each case number selects one search in DDZTDLZCardHelperVersion2. Every search
            // receives the normal groups, the wild-card groups and UpCardsValue.
            switch (outedCardType)
            {
                case 1://单牌
                    allTips = DDZTDLZCardHelperVersion2.GetDanTipBySort(allcardsDict, cardsStat, cardsValueList, UpCardsValue, LaiAllcardsDict, LaicardsStat, LaicardsValueList, laiCard);

                    break;
                case 2://对子
                    allTips = DDZTDLZCardHelperVersion2.GetDuiTipBySort(allcardsDict, cardsStat, cardsValueList, UpCardsValue, LaiAllcardsDict, LaicardsStat, LaicardsValueList, laiCard);

                    break;
                case 3://三不带
                    allTips = DDZTDLZCardHelperVersion2.GetSanzhangTipBySort(allcardsDict, cardsStat, cardsValueList, UpCardsValue, LaiAllcardsDict, LaicardsStat, LaicardsValueList, laiCard);

                    break;
                case 4://三带一
                    allTips = DDZTDLZCardHelperVersion2.GetSanDai1TipBySort(allcardsDict, cardsStat, cardsValueList, UpCardsValue, LaiAllcardsDict, LaicardsStat, LaicardsValueList, laiCard);

                    break;
                case 5://三带二
                    allTips = DDZTDLZCardHelperVersion2.GetSanDai2TipBySort(allcardsDict, cardsStat, cardsValueList, UpCardsValue, LaiAllcardsDict, LaicardsStat, LaicardsValueList, laiCard);

                    break;
                case 6://顺子
                    // Sequence types also pass the number of cards in the previous play.
                    allTips = DDZTDLZCardHelperVersion2.GetDanShunTipBySort(allcardsDict, cardsStat, cardsValueList, UpCardsValue, upcards.Count, LaiAllcardsDict, LaicardsStat, LaicardsValueList, laiCard);

                    break;
                case 7://双顺（连对）
                    allTips = DDZTDLZCardHelperVersion2.GetShuangShunTipBySort(allcardsDict, cardsStat, cardsValueList, UpCardsValue, upcards.Count, LaiAllcardsDict, LaicardsStat, LaicardsValueList, laiCard);

                    break;
                case 8://三顺（飞机）
                    allTips = DDZTDLZCardHelperVersion2.GetSanShunTipBySort(allcardsDict, cardsStat, cardsValueList, UpCardsValue, upcards.Count, LaiAllcardsDict, LaicardsStat, LaicardsValueList, laiCard);

                    break;
                case 9://飞机带单牌
                    allTips = DDZTDLZCardHelperVersion2.GetFeijiDaiDanTipBySort(allcardsDict, cardsStat, cardsValueList, UpCardsValue, upcards.Count, LaiAllcardsDict, LaicardsStat, LaicardsValueList, laiCard);

                    break;
                case 10://飞机带对牌
                    allTips = DDZTDLZCardHelperVersion2.GetFeijiDaiDuiTipBySort(allcardsDict, cardsStat, cardsValueList, UpCardsValue, upcards.Count, LaiAllcardsDict, LaicardsStat, LaicardsValueList, laiCard);

                    break;

                case 11://四代二
                    allTips = DDZTDLZCardHelperVersion2.GetSiDai2danTipBySort(allcardsDict, cardsStat, cardsValueList, UpCardsValue, LaiAllcardsDict, LaicardsStat, LaicardsValueList, laiCard);

                    break;
                case 12://四带二对
                    allTips = DDZTDLZCardHelperVersion2.GetSiDai2duiTipBySort(allcardsDict, cardsStat, cardsValueList, UpCardsValue, LaiAllcardsDict, LaicardsStat, LaicardsValueList, laiCard);

                    break;
                case 13://炸弹
                    // The bomb search receives the previous cards themselves instead of their
                    // count.
                    allTips = DDZTDLZCardHelperVersion2.GetNormalBombTipBySort(allcardsDict, cardsStat, cardsValueList, UpCardsValue, upcards, LaiAllcardsDict, LaicardsStat, LaicardsValueList, laiCard);

                    break;
                case 14://王炸
                    // Type 14 yields an empty tip list without any search.
                    allTips = new List<List<int>>();
                    break;
            }

            QDebug.LogError("提示内容：" + LitJson.JsonMapper.ToJson(allTips));
            // Cleared last, after allTips is assigned, so the waiting loop in Tips only resumes
            // once the result is in place.
            isRunning = false;
        }


        /// <summary>
        /// Shared by the coroutine and the worker thread: isRunning is true from the moment a Tips
        /// call claims the scan until THTips finishes, and runningTh stays set until that Tips call
        /// clears it.
        /// </summary>
        static bool isRunning = false;
        static Thread runningTh;

        #endregion
    }


}
