/*
 * Computes, on a background thread, the card groups in a hand that can answer the previous play,
 * and exposes them through allTips. A caller runs Tips as a Unity coroutine. It waits for any
 * earlier search to finish, copies its arguments into static fields, starts a thread on THTips,
 * and yields each frame until that thread clears isRunning. THTips groups the hand by rank, asks
 * DDZJDCardHelperVersion2 for the strength of the previous play, and passes the grouped hand to a
 * per-type tip method of DDZBoomGoCardHelper or DDZJDCardHelperVersion2. All state is static, so
 * one search runs at a time, and allTips should be read after the coroutine ends.
 */
using System.Collections;
using System.Collections.Generic;
using System.Threading;
using UnityEngine;

namespace DDZ
{
    public class DDZJDCardHelperIE
    {
        /// <summary>
        /// Holds the result of the latest search: each inner list has the original card values of
        /// one suggested play. Tips replaces it with a new empty list at the start of every run.
        /// </summary>
        public static List<List<int>> allTips;

        /// <summary>
        /// Inputs that Tips copies in for the worker thread to read, since THTips takes no
        /// parameters.
        /// </summary>
        static List<int> allcards;
        static List<int> upcards;
        static int outedCardType;
        /// <summary>
        /// True from the moment a Tips call claims the helper until THTips finishes; the coroutine
        /// polls it each frame.
        /// </summary>
        static bool isRunning;
        /// <summary>
        /// Worker thread of the current search. It is set back to null only after the owning
        /// coroutine sees isRunning false.
        /// </summary>
        static Thread runningTh;

        public static IEnumerator Tips(List<int> allcards, List<int> upcards, int outedCardType,bool isBoomGoGo = false ) 
        {
            // Both values are checked because isRunning clears when the thread ends, while
            // runningTh stays set until the owning coroutine resumes on a later frame.
            while (isRunning || runningTh != null)
            {
                yield return null;
            }
            // Claimed right away so another Tips call in the same frame keeps waiting.
            isRunning = true;
            yield return null;

            DDZJDCardHelperIE.allcards = allcards;
            DDZJDCardHelperIE.upcards = upcards;
            DDZJDCardHelperIE.outedCardType = outedCardType;
            _isBoomGoGo = isBoomGoGo;
            // This is a fresh list for each run. The boom-mode bomb case adds into this list
            // rather than replacing it.
            allTips = new List<List<int>>();
            isRunning = true;
            runningTh = new Thread(THTips);
            runningTh.Start();
            // Yielding keeps the main thread running while the search works, and the coroutine
            // ends only after THTips sets isRunning to false.
            while (isRunning)
            {
                yield return null;
            }
            runningTh = null;
        }

        /// <summary>
        /// Selects the DDZBoomGoCardHelper tip methods instead of the DDZJDCardHelperVersion2 ones;
        /// Tips sets it before the thread starts.
        /// </summary>
        static bool _isBoomGoGo;
        private static void THTips()
        {
            // lists maps a rank key to the original card values with that key, countOfsame maps it
            // to how many there are, and sortlist holds each key once.
            Dictionary<int, List<int>> lists = new Dictionary<int, List<int>>();
            Dictionary<int, int> countOfsame = new Dictionary<int, int>();
            List<int> sortlist = new List<int>();
            int cardValue=0;

            int cardKey = 0;
            foreach (var item in allcards)
            {            
                cardKey=item%13+1;
                // Values above 51 keep their own value as the key, and the others fold to 1..13 by
                // item%13+1.
                if (item>51)
                {
                    cardKey=item;
                }
                else
                {
                    cardKey=item%13+1;
                }

                // Keys 1 and 2 move above 13 so they sort after the other folded ranks. Card 13
                // gives 13%13+1 = 1, then key 14; card 14 gives 2, then 15; card 15 gives 3 and
                // stays 3.
                if (cardKey<3)
                {
                    cardKey+=13;
                }
                if(!lists.ContainsKey(cardKey))
                {
                    lists.Add(cardKey, new List<int>());
                    countOfsame.Add(cardKey, 0);
                    sortlist.Add(cardKey);
                }
                lists[cardKey].Add(item);
                countOfsame[cardKey]++;
            }


            // The sort is ascending, so sortlist runs from key 3 up to 15 and then lists any keys
            // above 51.
            sortlist.Sort();

            // This is the strength of the play to beat. It goes to every per-type method except
            // the boom-mode bomb case, which receives upcards itself.
            cardValue = DDZJDCardHelperVersion2.GetCardsValue(upcards, outedCardType);
            QDebug.Log("上家出牌的牌力值:---->>  " + cardValue.ToString());

            if(_isBoomGoGo)
            {
                switch (outedCardType)
                {
                    case (int)poker_type.REQ_TYPE_DAN:
                        allTips = DDZBoomGoCardHelper.GetDanTipBySort(lists, countOfsame, sortlist, cardValue);
                        break;
                    case (int)poker_type.REQ_TYPE_DUI:
                        allTips = DDZBoomGoCardHelper.GetDuiTipBySort(lists, countOfsame, sortlist, cardValue);
                        break;
                    case (int)poker_type.REQ_TYPE_SANZHANG:
                        allTips = DDZBoomGoCardHelper.GetSanzhangTipBySort(lists, countOfsame, sortlist, cardValue);
                        break;
                    case (int)poker_type.REQ_TYPE_SANDAI_1:
                        allTips = DDZBoomGoCardHelper.GetSanDai1TipBySort(lists, countOfsame, sortlist, cardValue);
                        break;
                    case (int)poker_type.REQ_TYPE_SANDAI_2:
                        allTips = DDZBoomGoCardHelper.GetSanDai2TipBySort(lists, countOfsame, sortlist, cardValue);
                        break;
                    case (int)poker_type.REQ_TYPE_DANSHUNZI:
                        // Sequence types also take upcards.Count, the number of cards in the play
                        // to match.
                        allTips = DDZBoomGoCardHelper.GetDanShunTipBySort(lists, countOfsame, sortlist, cardValue, upcards.Count);
                        break;
                    case (int)poker_type.REQ_TYPE_SHUANGSHUNZI:
                        allTips = DDZBoomGoCardHelper.GetShuangShunTipBySort(lists, countOfsame, sortlist, cardValue, upcards.Count);
                        break;
                    case (int)poker_type.REQ_TYPE_SANSHUNZI:
                        allTips = DDZBoomGoCardHelper.GetSanShunTipBySort(lists, countOfsame, sortlist, cardValue, upcards.Count);
                        break;
                    case (int)poker_type.REQ_TYPE_FEIJIDAI_D:
                        allTips = DDZBoomGoCardHelper.GetFeijiDaiDanTipBySort(lists, countOfsame, sortlist, cardValue, upcards.Count);
                        break;
                    case (int)poker_type.REQ_TYPE_FEIJIDAI_DUI:
                        allTips = DDZBoomGoCardHelper.GetFeijiDaiDuiTipBySort(lists, countOfsame, sortlist, cardValue, upcards.Count);
                        break;
                    case (int)poker_type.REQ_TYPE_SIDAI_2DAN:
                        allTips = DDZBoomGoCardHelper.GetSiDai2danTipBySort(lists, countOfsame, sortlist, cardValue);
                        break;
                    case (int)poker_type.REQ_TYPE_SIDAI_2DUI:
                        allTips = DDZBoomGoCardHelper.GetSiDai2duiTipBySort(lists, countOfsame, sortlist, cardValue);
                        break;
                    // Bombs and rockets share one branch here, and GetAllZha's results are
                    // appended to the list Tips created.
                    case (int)poker_type.REQ_TYPE_ZHADAN:
                    case (int)poker_type.REQ_TYPE_HUOJIAN:
                        {
                            List<List<int>> zhai1 = DDZBoomGoCardHelper.GetAllZha(sortlist, lists, countOfsame, upcards);
                            foreach (var item in zhai1)
                            {
                                allTips.Add(item);
                            }
                            break;
                        }
                    default:
                        break;
                }

            }
            else
            {
                switch (outedCardType)
                {
                    case (int)poker_type.REQ_TYPE_DAN:
                        allTips = DDZJDCardHelperVersion2.GetDanTipBySort(lists, countOfsame, sortlist, cardValue);
                        break;
                    case (int)poker_type.REQ_TYPE_DUI:
                        allTips = DDZJDCardHelperVersion2.GetDuiTipBySort(lists, countOfsame, sortlist, cardValue);
                        break;
                    case (int)poker_type.REQ_TYPE_SANZHANG:
                        allTips = DDZJDCardHelperVersion2.GetSanzhangTipBySort(lists, countOfsame, sortlist, cardValue);
                        break;
                    case (int)poker_type.REQ_TYPE_SANDAI_1:
                        allTips = DDZJDCardHelperVersion2.GetSanDai1TipBySort(lists, countOfsame, sortlist, cardValue);
                        break;
                    case (int)poker_type.REQ_TYPE_SANDAI_2:
                        allTips = DDZJDCardHelperVersion2.GetSanDai2TipBySort(lists, countOfsame, sortlist, cardValue);
                        break;
                    case (int)poker_type.REQ_TYPE_DANSHUNZI:
                        allTips = DDZJDCardHelperVersion2.GetDanShunTipBySort(lists, countOfsame, sortlist, cardValue, upcards.Count);
                        break;
                    case (int)poker_type.REQ_TYPE_SHUANGSHUNZI:
                        allTips = DDZJDCardHelperVersion2.GetShuangShunTipBySort(lists, countOfsame, sortlist, cardValue, upcards.Count);
                        break;
                    case (int)poker_type.REQ_TYPE_SANSHUNZI:
                        allTips = DDZJDCardHelperVersion2.GetSanShunTipBySort(lists, countOfsame, sortlist, cardValue, upcards.Count);
                        break;
                    case (int)poker_type.REQ_TYPE_FEIJIDAI_D:
                        allTips = DDZJDCardHelperVersion2.GetFeijiDaiDanTipBySort(lists, countOfsame, sortlist, cardValue, upcards.Count);
                        break;
                    case (int)poker_type.REQ_TYPE_FEIJIDAI_DUI:
                        allTips = DDZJDCardHelperVersion2.GetFeijiDaiDuiTipBySort(lists, countOfsame, sortlist, cardValue, upcards.Count);
                        break;
                    case (int)poker_type.REQ_TYPE_SIDAI_2DAN:
                        allTips = DDZJDCardHelperVersion2.GetSiDai2danTipBySort(lists, countOfsame, sortlist, cardValue);
                        break;
                    case (int)poker_type.REQ_TYPE_SIDAI_2DUI:
                        allTips = DDZJDCardHelperVersion2.GetSiDai2duiTipBySort(lists, countOfsame, sortlist, cardValue);
                        break;
                    case (int)poker_type.REQ_TYPE_ZHADAN:
                        allTips = DDZJDCardHelperVersion2.GetNormalBombTipBySort(lists, countOfsame, sortlist, cardValue);
                        break;
                    // Outside boom mode, no tips are offered against a rocket.
                    case (int)poker_type.REQ_TYPE_HUOJIAN:
                        allTips = new List<List<int>>();
                        break;
                    // Unlisted types leave allTips as the empty list set in Tips.
                    default:
                        break;
                }
            }

            // Clearing this flag releases the waiting coroutine, so it must come after allTips is
            // fully assigned.
            isRunning = false;
        }


    }
}
