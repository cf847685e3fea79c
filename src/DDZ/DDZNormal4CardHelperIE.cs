/*
 * Works out which cards could answer the previous play, doing the work on a worker thread driven
 * by a Unity coroutine. Tips makes callers wait their turn and stores its arguments in static
 * fields. It then starts THTips on a new Thread and yields each frame until THTips clears
 * isRunning. THTips groups the hand by rank and sorts the ranks. It then asks
 * DDZNormal4CardHelperVersion2 for the strength of the previous play and for the list of answers
 * of the same type. Callers should read allTips only after the coroutine has finished.
 */
using System.Collections;
using System.Collections.Generic;
using System.Threading;
using UnityEngine;

namespace DDZ
{
    using DDZ;
    public class DDZNormal4CardHelperIE
    {
        #region 超快速提示
        /// <summary>
        /// Result of the latest Tips run. Each inner list holds card ids from the hand; it is
        /// written on the worker thread.
        /// </summary>
        public static List<List<int>> allTips;
        private static List<int> allcards;
        private static List<int> upcards;
        private static int outedCardType;

        private static bool isRunning = false;
        private static Thread runningTh;

        public static IEnumerator Tips(List<int> allcards, List<int> upcards, int outedCardType)
        {
            // Makes a new request wait while an earlier run is still in flight. runningTh is
            // cleared only after the earlier coroutine sees the worker finish, so two workers
            // never share the static inputs.
            while (isRunning || runningTh != null)
            {
                yield return null;
            }
            isRunning = true;
            yield return null;
            // The thread entry point takes no arguments, so the inputs reach THTips through these
            // static fields.
            DDZNormal4CardHelperIE.allcards = allcards;
            DDZNormal4CardHelperIE.upcards = upcards;
            DDZNormal4CardHelperIE.outedCardType = outedCardType;
            // Starts as an empty list, so a type code with no case in THTips still gives callers
            // an empty result rather than the previous one.
            allTips = new List<List<int>>();
            isRunning = true;

            runningTh = new Thread(THTips);
            runningTh.Start();
            // Polls each frame; THTips sets isRunning to false as its last step.
            while (isRunning)
            {
                yield return null;
            }
            runningTh = null;
        }

        private static void THTips()
        {
            // dateDict maps a rank value to the card ids of that rank and countDict to how many
            // there are; keys records each rank once.
            Dictionary<int, List<int>> dateDict = new Dictionary<int, List<int>>();
            Dictionary<int, int> countDict = new Dictionary<int, int>();
            List<int> keys = new List<int>();
            int value = 0;
            foreach (int item in allcards)
            {
                // Ids up to 51 become 1 to 13, and ids above 51 keep their own number. Values 1
                // and 2 then move to 14 and 15 so they sort after 13. For example, id 14 gives 14
                // % 13 + 1 = 2, which becomes 15; id 0 gives 1, which becomes 14.
                value = (item) % 13 + 1;
                if (item > 51)
                {
                    value = item;
                }
                else
                {
                    value = (item) % 13 + 1;
                }

                if (value < 3)
                {
                    value += 13;
                }
                if (!dateDict.ContainsKey(value))
                {
                    dateDict.Add(value, new List<int>());
                    countDict.Add(value, 0);
                    keys.Add(value);
                }

                dateDict[value].Add(item);
                countDict[value]++;
            }
            // The tip helpers receive the ranks in ascending order.
            keys.Sort();

            int oldOutValue = DDZNormal4CardHelperVersion2.GetCardsValue(upcards, outedCardType);
            QDebug.LogError("上家出牌的牌力值:---->>  " + oldOutValue.ToString());
            // Each type code picks one helper. Type 14 gives an empty list, and codes with no case
            // leave the empty list set in Tips.
            switch (outedCardType)
            {
                case 1:
                    allTips = DDZNormal4CardHelperVersion2.GetDanTipBySort(dateDict, countDict, keys, oldOutValue);
                    break;
                case 2:
                    allTips = DDZNormal4CardHelperVersion2.GetDuiTipBySort(dateDict, countDict, keys, oldOutValue);
                    break;
                case 3:
                    allTips = DDZNormal4CardHelperVersion2.GetSanzhangTipBySort(dateDict, countDict, keys, oldOutValue);
                    break;
                case 5:
                    allTips = DDZNormal4CardHelperVersion2.GetSanDai2TipBySort(dateDict, countDict, keys, oldOutValue);
                    break;
                case 6:
                    allTips = DDZNormal4CardHelperVersion2.GetDanShunTipBySort(dateDict, countDict, keys, oldOutValue, upcards.Count);
                    break;
                case 7:
                    allTips = DDZNormal4CardHelperVersion2.GetShuangShunTipBySort(dateDict, countDict, keys, oldOutValue, upcards.Count);
                    break;
                case 8:
                    allTips = DDZNormal4CardHelperVersion2.GetSanShunTipBySort(dateDict, countDict, keys, oldOutValue, upcards.Count);
                    break;
                case 10:
                    allTips = DDZNormal4CardHelperVersion2.GetFeijiDaiDuiTipBySort(dateDict, countDict, keys, oldOutValue, upcards.Count);
                    break;
                case 13:
                    allTips = DDZNormal4CardHelperVersion2.GetZhaTipBySort(dateDict, countDict, keys, oldOutValue, upcards.Count);
                    break;
                case 14:
                    allTips = new List<List<int>>();
                    break;
                default:
                    break;
            }

            // Last step, so the coroutine sees the result only after allTips has been assigned.
            isRunning = false;
        }



        #endregion
    }
}
