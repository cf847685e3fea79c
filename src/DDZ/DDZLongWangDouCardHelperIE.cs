/*
 * Computes play hints for a card game without blocking the Unity main thread. The coroutine Tips
 * waits until any earlier search has finished and copies its arguments into static fields. It then
 * starts a worker thread on THTips and yields every frame until the isRunning flag drops. THTips
 * groups the hand by rank, asks DDZLongWangDouCardHelper for the upper play's value and long-card
 * counts, and dispatches on the play type to one of that helper's hint builders. Callers read
 * allTips once the coroutine completes. All state is static, so one search runs at a time.
 */
using System.Collections.Generic;
using System.Threading;
using System.Collections;
using UnityEngine;

namespace DDZ
{//龙王斗牌算法辅助用IE
    public class DDZLongWangDouCardHelperIE
    {
        /// <summary>
        /// Result of the last search: each inner list is one suggested set of hand cards. Tips
        /// replaces it with a new empty list when a search starts, so it stays empty when the play
        /// type matches no case in THTips.
        /// </summary>
        public static List<List<int>> allTips;//提示的牌组
        private static List<int> allcards;//所有牌
        private static List<int> upcards;//上家出牌
        private static int outedCardType = 0;//上家出牌牌面
        /// <summary>
        /// Set by Tips just before the worker starts and cleared by THTips when it is done; the
        /// coroutine polls it every frame.
        /// </summary>
        private static bool isRunning = false;
        
        /// <summary>
        /// Tips clears this only after isRunning drops, so a non-null value also holds back a new
        /// search.
        /// </summary>
        private static Thread runningTh;

        //找牌算法
        public static IEnumerator Tips(List<int> allcards, List<int> upcards, int outedCardType, bool isBoomGoGo = false)
        {
            // Waits out any earlier search. The extra yield and the outer recheck mean a new
            // search starts at least one frame after the previous one ended.
            do
            {
                while (isRunning || runningTh != null)
                {
                    yield return null;
                }
                yield return null;
            } while (isRunning || runningTh != null);
            // The static fields are the only way data reaches the worker thread, so they must be
            // set before Start.
            DDZLongWangDouCardHelperIE.allcards = allcards;
            DDZLongWangDouCardHelperIE.upcards = upcards;
            DDZLongWangDouCardHelperIE.outedCardType = outedCardType;
            allTips = new List<List<int>>();
            isRunning = true;
            runningTh = new Thread(THTips);
            runningTh.Start();
            while (isRunning)
            {
                yield return null;
            }
            runningTh = null;
        }
        private static void THTips()
        {
            // Groups the hand by rank: cardmap holds the card ids for each rank, countmap holds
            // how many there are, and allArray lists each distinct rank once.
            Dictionary<int, List<int>> cardmap = new Dictionary<int, List<int>>();
            Dictionary<int, int> countmap = new Dictionary<int, int>();
            List<int> allArray = new List<int>();
            int number = 0;
            foreach (int item in allcards)
            {
                // Entries equal to 10000 are skipped and never counted.
                if (item != 10000)
                {
                    number = (item % 13) + 1;	// +1的原因是要把#1变为#2
                    // Ids above 51 keep their own id as their rank, and all other ids map to id %
                    // 13 + 1. Ranks 1 and 2 are then raised by 13 so they sort above the rest. For
                    // example, id 0 gives 1 and then 14, id 14 gives 2 and then 15, id 5 gives 6,
                    // and id 52 stays 52.
                    if (item > 51) { number = item; } else { number = (item % 13) + 1; };
                    if (number < 3)
                    {
                        number += 13;	// 把1和2升级
                    }
                    if (!cardmap.ContainsKey(number))
                    {
                        cardmap.Add(number, new List<int>());
                        countmap.Add(number,0);
                        allArray.Add(number);
                    }
                    cardmap[number].Add(item);
                    countmap[number]++;
                }
            }
            // Ascending order, so the hint builders see ranks from lowest to highest.
            allArray.Sort();
            int upValue = DDZLongWangDouCardHelper.GetCardsValue(upcards, outedCardType);//上家牌力值
            int longCount = DDZLongWangDouCardHelper.GetCardsLongCount(upcards);//龙牌数
            int handLongCount = DDZLongWangDouCardHelper.GetCardsLongCount(allcards);//手牌龙牌数
            QDebug.Log("上家出牌的牌力值:---->>  " + upValue.ToString());
            switch (outedCardType)
            {
                case 1://单牌
                    allTips = DDZLongWangDouCardHelper.GetDanTipBySort(cardmap, countmap, allArray, upValue, longCount, handLongCount);
                    break;
                case 2://对牌
                    allTips = DDZLongWangDouCardHelper.GetDuiTipBySort(cardmap, countmap, allArray, upValue, longCount, handLongCount);
                    break;
                case 3://三张
                    allTips = DDZLongWangDouCardHelper.GetSanzhangTipBySort(cardmap, countmap, allArray, upValue, longCount, handLongCount);
                    break;
                case 4://三带一
                    allTips = DDZLongWangDouCardHelper.GetSanDai1TipBySort(cardmap, countmap, allArray, upValue, longCount, handLongCount);
                    break;
                case 5://三带二
                    allTips = DDZLongWangDouCardHelper.GetSanDai2TipBySort(cardmap, countmap, allArray, upValue, longCount, handLongCount);
                    break;
                case 6://顺子
                    // The sequence-type cases also pass the upper play's card count minus its long
                    // cards. For example, 7 cards with 2 long cards pass 5.
                    allTips = DDZLongWangDouCardHelper.GetDanShunTipBySort(cardmap, countmap, allArray, upValue, upcards.Count - longCount, longCount, handLongCount);
                    break;
                case 7://双顺
                    allTips = DDZLongWangDouCardHelper.GetShuangShunTipBySort(cardmap, countmap, allArray, upValue, upcards.Count - longCount, longCount, handLongCount);
                    break;
                case 8://三顺
                    allTips = DDZLongWangDouCardHelper.GetSanShunTipBySort(cardmap, countmap, allArray, upValue, upcards.Count - longCount, longCount, handLongCount);
                    break;
                case 9://飞机带单
                    allTips = DDZLongWangDouCardHelper.GetFeijiDaiDanTipBySort(cardmap, countmap, allArray, upValue, upcards.Count - longCount, longCount, handLongCount);
                    break;
                case 10://飞机带对
                    allTips = DDZLongWangDouCardHelper.GetFeijiDaiDuiTipBySort(cardmap, countmap, allArray, upValue, upcards.Count - longCount, longCount, handLongCount);
                    break;
                case 11://四带二
                    allTips = DDZLongWangDouCardHelper.GetSiDai2danTipBySort(cardmap, countmap, allArray, upValue, longCount, handLongCount);
                    break;
                case 12://四带二对
                    allTips = DDZLongWangDouCardHelper.GetSiDai2duiTipBySort(cardmap, countmap, allArray, upValue, longCount, handLongCount);
                    break;
                case 13://炸弹
                    allTips = DDZLongWangDouCardHelper.GetNormalBombTipBySort(cardmap, countmap, allArray, upValue, longCount, handLongCount);
                    break;
                case 14://王炸
                    allTips = DDZLongWangDouCardHelper.GetWangZhaTipBySort(cardmap, countmap, allArray, upValue, longCount, handLongCount);
                    break;
            }
            // Cleared after allTips is assigned; this is the signal the polling loop in Tips waits
            // for.
            isRunning = false;//关闭线程
        }
    }
}
