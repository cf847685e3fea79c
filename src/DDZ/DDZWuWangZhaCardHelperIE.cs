/*
 * Computes play suggestions for a hand against the cards just played, doing the grouping on a
 * background thread while a coroutine waits for it. Tips waits out any earlier run and stores its
 * arguments in static fields. It then clears allTips, starts THTips on a new thread and yields
 * each frame until THTips clears isRunning. THTips groups the hand by rank, gets the played cards'
 * strength from DDZJDCardHelperVersion2 and hands the groups to the DDZWuWangZhaCardHelper method
 * picked by the type code. Callers read allTips after the coroutine ends, and the opening wait
 * keeps the shared statics to one computation at a time.
 */
using System.Collections;
using System.Collections.Generic;
using System.Threading;

namespace DDZ
{

    public class DDZWuWangZhaCardHelperIE
    {

        /// <summary>
        /// Each inner list is one suggested set of card ids. Codes 1 to 12 replace the list, 13 and
        /// 14 append to it, and any other code leaves it as the empty list made by Tips.
        /// </summary>
        public static List<List<int>> allTips;
        static List<int> allcards;
        static List<int> upcards;
        public static int outedCardType;

        /// <summary>
        /// Set on the main thread before the worker starts and cleared by THTips when the worker
        /// finishes; the coroutine polls it every frame.
        /// </summary>
        static bool isRunning = false;
        /// <summary>
        /// Stays non-null until the coroutine itself sees the worker finish, so a new Tips call
        /// also waits for that last step.
        /// </summary>
        static Thread runningTh;

        /// <summary>
        /// 开始拆牌计算
        /// </summary>
        /// <param name="allcards">手里所有牌</param>
        /// <param name="upcards">被出的牌</param>
        /// <param name="outedCardType">出牌牌型</param>
        /// <returns></returns>
        public static IEnumerator Tips(List<int> allcards, List<int> upcards, int outedCardType)
        {
            while (isRunning || runningTh != null)
            {
                yield return null;
            }
            // Claimed before the first yield, so another Tips started in the same frame sees it
            // and waits.
            isRunning = true;
            yield return null;
            DDZWuWangZhaCardHelperIE.allcards = allcards;
            DDZWuWangZhaCardHelperIE.upcards = upcards;
            DDZWuWangZhaCardHelperIE.outedCardType = outedCardType;
            // A fresh list keeps results from an earlier run from mixing in; codes 13 and 14 add
            // into this list.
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

        /// <summary>
        /// Runs on the worker thread, so it touches only the static inputs and allTips, and it must
        /// finish by clearing isRunning to release the coroutine.
        /// </summary>
        static void THTips()
        {
            // Map holds the card ids for each rank key, MapCount their count, and SortKeyList each
            // key once.
            Dictionary<int, List<int>> Map = new Dictionary<int, List<int>>();
            Dictionary<int, int> MapCount = new Dictionary<int, int>();
            List<int> SortKeyList = new List<int>();
            int k = 0;
            foreach (int card in allcards)
            {
                k = card % 13 + 1; // 获取牌值, 1-13

                // Ids above 51 keep their own id as the key, so card 52 gets key 52 and never
                // shares a group with a ranked card.
                if (card > 51)
                {
                    k = card;
                }
                else
                {
                    k = card % 13 + 1; // 获取牌值, 1-13
                }

                //在调用牌力计算方法前, 处理A和2为大牌
                if (k < 3)
                {
                    // Example: card 14 gives 14 % 13 + 1 = 2, which becomes 15, and card 0 gives
                    // 1, which becomes 14, so after sorting both rank above the key 13.
                    k += 13;
                }
                // A key is registered in all three collections on first sight, so they stay in
                // step.
                if (!Map.ContainsKey(k))
                {
                    Map.Add(k, new List<int>());
                    MapCount.Add(k, 0);
                    SortKeyList.Add(k);
                }
                Map[k].Add(card);
                MapCount[k]++;
            }
            // Ascending order gives keys 3 to 15 first, followed by any id above 51.
            SortKeyList.Sort();
            int upValue;
            //上家出牌的牌力值计算
            upValue = DDZJDCardHelperVersion2.GetCardsValue(upcards, outedCardType);

            // upValue goes to every helper for codes 1 to 12; codes 13 and 14 pass upcards to
            // GetAllZha instead.
            QDebug.Log("上家出牌的牌力值:---->>  " + upValue.ToString());

            switch (outedCardType)
            {
                case 1:
                    allTips = DDZWuWangZhaCardHelper.GetDanTipBySort(Map, MapCount, SortKeyList, upValue);
                    break;
                case 2:
                    allTips = DDZWuWangZhaCardHelper.GetDuiTipBySort(Map, MapCount, SortKeyList, upValue);
                    break;
                case 3:
                    allTips = DDZWuWangZhaCardHelper.GetSanzhangTipBySort(Map, MapCount, SortKeyList, upValue);
                    break;
                case 4:
                    allTips = DDZWuWangZhaCardHelper.GetSanDai1TipBySort(Map, MapCount, SortKeyList, upValue);
                    break;
                case 5:
                    allTips = DDZWuWangZhaCardHelper.GetSanDai2TipBySort(Map, MapCount, SortKeyList, upValue);
                    break;
                case 6:
                    // Codes 6 to 10 also pass upcards.Count, the size of the played set.
                    allTips = DDZWuWangZhaCardHelper.GetDanShunTipBySort(Map, MapCount, SortKeyList, upValue, upcards.Count);
                    break;
                case 7:
                    allTips = DDZWuWangZhaCardHelper.GetShuangShunTipBySort(Map, MapCount, SortKeyList, upValue, upcards.Count);
                    break;
                case 8:
                    allTips = DDZWuWangZhaCardHelper.GetSanShunTipBySort(Map, MapCount, SortKeyList, upValue, upcards.Count);
                    break;
                case 9:
                    allTips = DDZWuWangZhaCardHelper.GetFeijiDaiDanTipBySort(Map, MapCount, SortKeyList, upValue, upcards.Count);
                    break;
                case 10:
                    allTips = DDZWuWangZhaCardHelper.GetFeijiDaiDuiTipBySort(Map, MapCount, SortKeyList, upValue, upcards.Count);
                    break;
                case 11:
                    allTips = DDZWuWangZhaCardHelper.GetSiDai2danTipBySort(Map, MapCount, SortKeyList, upValue);
                    break;
                case 12:
                    allTips = DDZWuWangZhaCardHelper.GetSiDai2duiTipBySort(Map, MapCount, SortKeyList, upValue);
                    break;
                case 13:
                case 14:
                    // Codes 13 and 14 share this path and append each result to the list made in
                    // Tips rather than replacing it.
                    List<List<int>> zha = DDZWuWangZhaCardHelper.GetAllZha(SortKeyList, Map, MapCount, upcards);
                    foreach (List<int> pp in zha)
                    {
                        allTips.Add(pp);
                    }
                    break;
            }
            // Must stay the last step, since the coroutine treats this as the signal that allTips
            // is complete.
            isRunning = false;
        }

    }

}
