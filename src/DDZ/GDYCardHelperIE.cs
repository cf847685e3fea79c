/*
 * Computes hint plays that can answer the previous play, on a worker thread, and separately picks
 * cards to swap. Tips is a coroutine: it waits for any earlier run to finish, stores its arguments
 * in static fields and starts THTips on a thread. It then polls each frame until THTips clears
 * isRunning, after which callers read the result from allTips. Inputs and result are static and
 * shared, so only one Tips run proceeds at a time.
 */
using QFramework;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace DDZ
{

    public class GDYCardHelperIE
    {
        /// <summary>
        /// Result of the latest run. Tips replaces it with an empty list before the thread starts,
        /// so it is only complete once the Tips coroutine has finished.
        /// </summary>
        public static List<List<int>> allTips = null;
        private static List<int> allcards;

        /// <summary>
        /// upcards, outedCardType and allcards carry the coroutine's arguments to the worker
        /// thread, which takes no parameters.
        /// </summary>
        private static List<int> upcards;
        private static int outedCardType;
        /// <summary>
        /// Set by Tips and cleared by THTips when it finishes; it is the only signal the coroutine
        /// waits on.
        /// </summary>
        private static bool isRunning = false;
        static Thread runningTh = null;

        /// <summary>
        /// 提示
        /// </summary>
        /// <param name="allcards">自己所有的手牌</param>
        /// <param name="upcards">已经已经出的牌</param>
        /// <param name="outedCardType">当前是要出什么类型的牌</param>
        public static IEnumerator Tips(List<int> allcards, List<int> upcards, int outedCardType)
        {
            // Both flags are checked because runningTh stays set for one more frame after
            // isRunning drops, until the previous coroutine clears it.
            while (isRunning || runningTh!=null)
            {
                yield return null;
            }
            isRunning                       = true;
            yield return null;
            GDYCardHelperIE.allcards        = allcards;
            GDYCardHelperIE.upcards         = upcards;
            GDYCardHelperIE.outedCardType   = outedCardType;
            // For S4 and B, THTips appends to this list instead of replacing it, and any other
            // rule type leaves it empty.
            GDYCardHelperIE.allTips         = new List<List<int>>();
            isRunning                       = true;
            runningTh                       = new Thread(THTips);
            runningTh.Start();
            // The coroutine yields once per frame rather than blocking the main thread on the
            // worker.
            while (isRunning)
            {
                yield return null;
            }
            // Clearing this lets the next waiting Tips call proceed.
            runningTh = null;
        }
        static void THTips()
        {
            Dictionary<int, List<int>> dianShuCountDic;
            Dictionary<int, int> dianshuTypeDic;
            List<int> allCountDians;
            //dianShuCountDic：key 点数   value 该点数的所有牌
            //dianshuTypeDic: key 点数   value 该点数的牌数
            //allCountDians： 按顺序排列的点数列表
            GDYCardHelperVersion2.GetCardsInfo(allcards, out dianShuCountDic, out dianshuTypeDic, out allCountDians);
            // The helper methods are given the distinct ranks in ascending order.
            allCountDians.Sort();
            // The strength of the previous play; each helper returns only plays that beat this
            // value.
            var upvalue = GDYCardHelperVersion2.GetCardsValue(upcards, outedCardType);
            QDebug.LogError("上家出牌的牌力值:---->>  " + upvalue);
            switch ((UORuleType)outedCardType)
            {
                case UORuleType.S1:
                    allTips = GDYCardHelperVersion2.GetDanTipBySort(dianShuCountDic, dianshuTypeDic, allCountDians, upvalue);
                    break;
                case UORuleType.S2:
                    allTips = GDYCardHelperVersion2.GetDuiTipBySort(dianShuCountDic, dianshuTypeDic, allCountDians, upvalue);
                    break;
                case UORuleType.S3:
                    allTips = GDYCardHelperVersion2.GetSanzhangTipBySort(dianShuCountDic, dianshuTypeDic, allCountDians, upvalue);
                    break;
                case UORuleType.S3D1:
                    allTips = GDYCardHelperVersion2.GetSanDai1TipBySort(dianShuCountDic, dianshuTypeDic, allCountDians, upvalue);
                    break;
                case UORuleType.S3D2:
                    allTips = GDYCardHelperVersion2.GetSanDai2TipBySort(dianShuCountDic, dianshuTypeDic, allCountDians, upvalue);
                    break;
                case UORuleType.SD:
                    // Sequence types also pass the previous play's card count, so a hint is a
                    // sequence of the same length.
                    allTips = GDYCardHelperVersion2.GetDanShunTipBySort(dianShuCountDic, dianshuTypeDic, allCountDians, upvalue, upcards.Count);
                    break;
                case UORuleType.SD2:
                    allTips = GDYCardHelperVersion2.GetShuangShunTipBySort(dianShuCountDic, dianshuTypeDic, allCountDians, upvalue, upcards.Count);
                    break;
                case UORuleType.S33:
                    allTips = GDYCardHelperVersion2.GetSanShunTipBySort(dianShuCountDic, dianshuTypeDic, allCountDians, upvalue, upcards.Count);
                    break;
                case UORuleType.S34:
                    allTips = GDYCardHelperVersion2.GetFeijiDaiDanTipBySort(dianShuCountDic, dianshuTypeDic, allCountDians, upvalue, upcards.Count);

                    break;
                case UORuleType.S334:
                    allTips = GDYCardHelperVersion2.GetFeijiDaiDuiTipBySort(dianShuCountDic, dianshuTypeDic, allCountDians, upvalue, upcards.Count);
                    break;
                case UORuleType.S411:
                    allTips = GDYCardHelperVersion2.GetSiDai2danTipBySort(dianShuCountDic, dianshuTypeDic, allCountDians, upvalue);
                    break;
                case UORuleType.S422:
                    allTips = GDYCardHelperVersion2.GetSiDai2duiTipBySort(dianShuCountDic, dianshuTypeDic, allCountDians, upvalue);
                    break;
                // Bomb types collect every bomb that beats upcards; GetAllZha takes the raw cards
                // instead of upvalue.
                case UORuleType.S4:
                case UORuleType.B:
                    List<List<int>> getAllZha = GDYCardHelperVersion2.GetAllZha(allCountDians, dianShuCountDic, dianshuTypeDic, upcards);
                    foreach (var item in getAllZha)
                    {
                        allTips.Add(item);
                    }
                    break;
                default:
                    break;
            }
            // Signals the polling coroutine only after allTips has been assigned.
            isRunning = false;
        }


        #region 
        /// <summary>
        /// 换牌
        /// </summary>
        /// <param name="allcards"></param>
        /// <returns></returns>
        public static List<int> THChoose(List<int> allcards)
        {
            // Returns up to four cards to swap. It mutates the caller's list: when two or more
            // cards have values of 52 or above, all of them are removed from allcards before
            // ranking. A single such card is left in place.
            Dictionary<int, List<int>> dianShuCountDic;
            Dictionary<int, int> dianshuTypeDic;
            List<int> allCountDians;

            List<int> chooseL = new List<int>();
            foreach (var item in allcards)
            {
                if (item >= 52)
                {
                    chooseL.Add(item);
                }
            }
            if (chooseL.Count > 1)
            {
                foreach (var item in chooseL)
                {
                    for (int i = 0; i < allcards.Count; i++)
                    {
                        if (item == allcards[i])
                        {
                            // Removes only the first match per value, then breaks so the loop
                            // index stays valid after RemoveAt.
                            allcards.RemoveAt(i);
                            break;
                        }
                    }
                }
            }
            // The list is reused for the swap result, so the high cards gathered above are not
            // returned.
            chooseL.Clear();


            GDYCardHelperVersion2.GetCardsInfo(allcards, out dianShuCountDic, out dianshuTypeDic, out allCountDians);

            //以牌的种类分类     每张牌的数量 种类
            var g1 = dianshuTypeDic.OrderBy(i => i.Value).ThenBy(i => i.Key);
            // Ranks are visited from fewest copies to most, with ties by ascending rank. For
            // example, with counts {3:1, 5:2, 9:1}, the order is 3, 9, 5, giving one 3, one 9 and
            // both 5s.
            int count = 0;
            int counttarget = 4;
            foreach (var item in g1)
            {

                foreach (var item2 in dianShuCountDic[item.Key])
                {
                    // Cards equal to the manager's dizhuCardNum are never chosen and do not count
                    // toward the four.
                    if (item2 != MonoSingleton<GDYManager>.Instance.dizhuCardNum)
                    {

                        chooseL.Add(item2);
                        count++;
                    }
                    // Stops mid-rank once four cards are taken. If the hand has fewer eligible
                    // cards, fewer are returned.
                    if (count >= counttarget)
                    {
                        break;
                    }
                }
                if (count >= counttarget)
                {
                    break;
                }
            }
            return chooseL;
        }
        #endregion

    }
}
