/*
 * Works out which cards a player may play against the previous play, on a worker thread that a
 * Unity coroutine starts and polls each frame, and picks up to four cards to give away. Tips
 * claims a static gate, copies its arguments into static fields, starts THTips on a new thread and
 * yields until that thread clears isRunning. Callers read the suggestions from allTips once the
 * coroutine ends, so only one computation runs at a time. THChoose runs on the calling thread and
 * shares none of this state.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Numerics;
using System.Threading;
using UnityEngine;

namespace DDZ
{
    /// <summary>
    /// 开启子线程计算提示的工具类
    /// </summary>
    public class DDZBigBangCardHelperIE  
    {
        /// <summary>
        /// Result list read by callers; Tips replaces it with an empty list before each run, and
        /// THTips then replaces or fills it.
        /// </summary>
        public static List<List<int>> allTips;
        static List<int> allcards;
        static List<int> upcards;
        static int outedCardType;
        /// <summary>
        /// Handshake flag: set by the coroutine, cleared by the worker thread when it finishes.
        /// </summary>
        static bool isRunning;
        /// <summary>
        /// Stays non-null until the coroutine has seen the thread finish, so a new call also waits
        /// for that step.
        /// </summary>
        static Thread runningTh;

        public static IEnumerator Tips(List<int> allcards,List<int> upcards,int outedCardType)
        {
            while (isRunning||runningTh!=null )
            {
                yield return null;
            }
            // Claimed in the same frame the gate opens, so another waiting call keeps waiting.
            isRunning = true;
            yield return null;

            DDZBigBangCardHelperIE.allcards = allcards;
            DDZBigBangCardHelperIE.upcards = upcards;
            DDZBigBangCardHelperIE.outedCardType = outedCardType;
            allTips = new List<List<int>>();

            isRunning = true;

            runningTh = new Thread(THTips);
            runningTh.Start();

            // Polled once per frame; the coroutine ends only after THTips has written allTips.
            while (isRunning)
            {
                yield return null;
            }

            // Clearing this reopens the gate for the next waiting call.
            runningTh = null;
        }


        static void THTips()
        {
            Dictionary<int, List<int>> TCPF = new Dictionary<int, List<int>>();
            Dictionary<int, int> POF = new Dictionary<int, int>();
            List<int> ZPF = new List<int>();

            // The out parameters replace the three empty containers built above.
            DDZBigBangCardHelperVersion2.GetCardsInfo(allcards, out TCPF, out POF, out ZPF);
            ZPF.Sort();

            //解析上家出牌的牌力信息
            int cp = DDZBigBangCardHelperVersion2.GetCardsValue(upcards, outedCardType);
            QDebug.LogError("上家出牌的牌力值:---->>  " + cp);


            // Types 6 to 10 also pass the number of cards in the previous play. If no case
            // matches, allTips stays the empty list made in Tips.
            switch (outedCardType)
            {
                
                case 1:
                    allTips = DDZBigBangCardHelperVersion2.GetDanTipBySort(TCPF, POF, ZPF, cp);
                    break;
                case 2:
                    allTips = DDZBigBangCardHelperVersion2.GetDuiTipBySort(TCPF, POF, ZPF, cp);
                    break;
                case 3:
                    allTips = DDZBigBangCardHelperVersion2.GetSanzhangTipBySort(TCPF, POF, ZPF, cp);
                    break;
                case 4:
                    allTips = DDZBigBangCardHelperVersion2.GetSanDai1TipBySort(TCPF, POF, ZPF, cp);
                    break;
                case 5:
                    allTips = DDZBigBangCardHelperVersion2.GetSanDai2TipBySort(TCPF, POF, ZPF, cp);
                    break;
                case 6:
                    allTips = DDZBigBangCardHelperVersion2.GetDanShunTipBySort(TCPF, POF, ZPF, cp, upcards.Count);
                    break;
                case 7:
                    allTips = DDZBigBangCardHelperVersion2.GetShuangShunTipBySort(TCPF, POF, ZPF, cp, upcards.Count);
                    break;
                case 8:
                    allTips = DDZBigBangCardHelperVersion2.GetSanShunTipBySort(TCPF, POF, ZPF, cp, upcards.Count);
                    break;
                case 9:
                    allTips = DDZBigBangCardHelperVersion2.GetFeijiDaiDanTipBySort(TCPF, POF, ZPF, cp, upcards.Count);
                    break;
                case 10:
                    allTips = DDZBigBangCardHelperVersion2.GetFeijiDaiDuiTipBySort(TCPF, POF, ZPF, cp, upcards.Count);
                    break;
                case 11:
                    allTips = DDZBigBangCardHelperVersion2.GetSiDai2danTipBySort(TCPF, POF, ZPF, cp);
                    break;
                case 12:
                    allTips = DDZBigBangCardHelperVersion2.GetSiDai2duiTipBySort(TCPF, POF, ZPF, cp);
                    break;
                case 13:
                case 14:
                    // Types 13 and 14 append to the list made in Tips instead of replacing it.
                    List<List<int>> tmp = DDZBigBangCardHelperVersion2.GetAllZha(ZPF, TCPF, POF, upcards);

                    foreach (var item in tmp)
                    {
                        allTips.Add(item);
                    }
                    break;

            }

            // Signals the coroutine; allTips must already be written at this point.
            isRunning = false;
        }
        
        /// <summary>
        /// 送牌
        /// </summary>
        public static List<int> THChoose(List<int> allcards)
        {
            Dictionary<int, List<int>> TCPF = new Dictionary<int, List<int>>();
            Dictionary<int, int> POF = new Dictionary<int, int>();
            List<int> ZPF = new List<int>();

            List<int> ret = new List<int>();

            //lzg列表 用于存储癞子牌
            List<int> lzg = new List<int>();

            //先把癞子牌过滤出来
            foreach (var card in allcards)
            {
                // Cards numbered 52 or higher are the ones gathered here.
                if (card >= 52)
                {
                    lzg.Add(card);
                }
            }

            //再将原数组中的癞子牌删除,避免影响送牌
            if (lzg.Count > 1)
            {
                foreach (var item in lzg)
                {
                    for (int i = 0; i < allcards.Count; i++)
                    {
                        if (item == allcards[i])
                        {
                            allcards.RemoveAt(i);
                            break;
                        }
                    }
                }
            }

            lzg.Clear();
            DDZBigBangCardHelperVersion2.GetCardsInfo(allcards, out TCPF, out POF, out ZPF);

            //从牌数少到牌数多进行排序,牌数一样则从牌力小到大进行排序
            var TCPF_1 = from i in POF orderby i.Value, i.Key select (i.Key);

            int index = 0;
            int maxOut = 4;




            //挑选送出的牌
            foreach (int i in TCPF_1)
            {

                foreach (var item in TCPF[i])
                {
                    // Cards equal to the manager's dizhuCardNum are never given away.
                    if (item != MonoSingleton<DDZBigBangManager>.Instance.dizhuCardNum)
                    {
                        ret.Add(item);

                        //索引加1
                        index += 1;

                        //送完了就跳出循环
                        if (index >= maxOut)
                        {
                            // Stops the inner loop at four cards; the outer check below ends the
                            // search.
                            break;
                        }
                    }
                }

                //送完了就跳出循环
                if (index >= maxOut)
                {
                    break;
                }
            }


            //返回送出的牌
            return ret;
        }

    }
}
