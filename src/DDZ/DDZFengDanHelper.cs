/*
 * Searches a hand for the best split of cards into five-card runs in the Hong and Hei groups (the
 * "tonghua" sets), padded with Feng cards where needed, and scores each split by bombs and single
 * cards. Lipai sorts the hand into shared static lists: listWang, listFeng, and the distinct Hong
 * and Hei values. It then asks CheckTonghuaByCheckNum for each wanted number of runs per group.
 * That method tries each way of handing Feng cards to the two groups through
 * CheckTonghuaByFengrenNum, which calls FindTonghua and builds SuperGuanEggLiPaiPlan candidates
 * for TryUpdateBestPlan to compare. All of this state is static, so calls to Lipai must not
 * overlap.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DDZ
{
    public class DDZSuperGuanEggCardLiPaiHelper
    {
        /// <summary>
        /// Baseline counts for the hand before any split, filled at the start of Lipai.
        /// TryUpdateBestPlan compares its first candidate against them, and Lipai resets them to
        /// zero on both exits.
        /// </summary>
        private static int before_zhadanNum = 0;
        private static int before_danpaiNum = 0;

        /// <summary>
        /// The best plan found so far in the current Lipai call. It is null until a candidate beats
        /// the baseline, and Lipai returns it as is, so null also means no split was good enough.
        /// </summary>
        private static SuperGuanEggLiPaiPlan superGuanEggLiPaiResult = null;


        /// <summary>
        /// Distinct values below 39, other than Feng cards, sorted before the search. Each entry is
        /// tried as a start point for a Hong run, while the full list with repeats is passed
        /// separately.
        /// </summary>
        private static List<int> cardListHong = new List<int>(8);
        private static List<int> cardListHei = new List<int>(8);
        /// <summary>
        /// Cards whose value / 13 is 2 and whose value % 13 matches fengRenPeiNum % 13. They can
        /// fill gaps in any run, and every padded or leftover copy is rebuilt from the value of
        /// listFeng[0].
        /// </summary>
        private static List<int> listFeng = new List<int>(4);
        /// <summary>
        /// Values 52 and above taken out of the hand. The SuperGuanEggLiPaiPlan constructor reads
        /// this list, so plans are only complete while Lipai is running and before it clears the
        /// list.
        /// </summary>
        public static List<int> listWang = new List<int>(4);


        // 计算牌所有手牌里面炸弹和单牌的数量
        public static void ZhadanNumHandle(List<int> allcards, out int danpaiNum, out int zhadanNum)
        {
            Dictionary<int, List<int>> sameList = new Dictionary<int, List<int>>();
            Dictionary<int, int> sameNumDic = new Dictionary<int, int>();
            List<int> keyList = new List<int>();
            int type;
            int wangNum = 0;
            for (int i = 0; i < allcards.Count; i++)
            {
                // Values of 52 and above only add to wangNum and never count toward a bomb or a
                // single.
                if (allcards[i] >= 52)
                {
                    wangNum++;
                    continue;
                }
                // Rank key is value % 13 + 1, so 0, 13, 26 and 39 all share key 1.
                type = allcards[i] % 13 + 1;
                if (!sameList.ContainsKey(type))
                {
                    sameList.Add(type, new List<int>());
                    sameNumDic.Add(type, 0);
                    keyList.Add(type);
                }

                sameList[type].Add(allcards[i]);
                sameNumDic[type]++;
            }

            keyList.Sort();
            List<int> zhadanList = new List<int>();
            int danpaiNum1 = 0;
            // Only the counts decide the result: four or more copies make a bomb, exactly one
            // makes a single, and two or three count as neither. Example: [0, 13, 26, 39, 5] gives
            // key 1 four times and key 6 once, so zhadanNum = 1 and danpaiNum = 1.
            foreach (var VARIABLE in sameNumDic)
            {
                if (VARIABLE.Value >= 4)
                {
                    zhadanList.Add(VARIABLE.Key);
                }
                else if (VARIABLE.Value == 1)
                {
                    danpaiNum1++;
                }
            }

            danpaiNum = danpaiNum1;
            zhadanNum = zhadanList.Count;
        }


        // 牌型排序 Inout为所有的牌 返回分组后的手牌
        public static List<List<EggCardInfo>> SortCardGroup(List<EggCardInfo> allcards, int fengRenPeiNum)
        {
            Dictionary<int, List<EggCardInfo>> sameList = new Dictionary<int, List<EggCardInfo>>();

            for (int i = 0; i < allcards.Count; i++)
            {
                int serverNum = allcards[i].ServerNum;
                // Value 53 is grouped under key 16 and value 52 under key 15, which keeps them
                // apart from the ordinary keys 1 to 13.
                if (serverNum == 53)
                {
                    if (!sameList.ContainsKey(16))
                    {
                        sameList[16] = new List<EggCardInfo>();
                    }

                    sameList[16].Add(allcards[i]);
                    continue;
                }

                if (serverNum == 52)
                {
                    if (!sameList.ContainsKey(15))
                    {
                        sameList[15] = new List<EggCardInfo>();
                    }

                    sameList[15].Add(allcards[i]);
                    continue;
                }

                // A remainder of 0 is mapped to 13, so 13 and 26 land under key 13 while 14 lands
                // under key 1. This key scheme differs from the one in ZhadanNumHandle.
                int type = serverNum % 13 == 0 ? 13 : serverNum % 13;
                if (!sameList.ContainsKey(type))
                {
                    sameList[type] = new List<EggCardInfo>();
                }

                sameList[type].Add(allcards[i]);
            }


            List<List<EggCardInfo>> listAll = new List<List<EggCardInfo>>();


            // The groups are returned in the dictionary's enumeration order, not sorted by key.
            // Each inner list keeps the input order of its cards.
            foreach (var VARIABLE in sameList.Values)
            {
                listAll.Add(VARIABLE);
            }

            return listAll;
        }


        /// <summary>
        /// 理牌助手
        /// </summary>
        /// <param name="allcards">自己所有的手牌</param>
        public static SuperGuanEggLiPaiPlan Lipai(List<EggCardInfo> allcards, int fengRenPeiNum)
        {
            // The result is cleared first so that a plan from an earlier call cannot be returned.
            superGuanEggLiPaiResult = null;


            List<int> serverNumList = new List<int>();
            for (int i = 0; i < allcards.Count; i++)
            {
                serverNumList.Add(allcards[i].ServerNum);
            }


            // 计算出理牌前的炸弹数量和单牌数量 当理牌后的炸弹数量和单牌数量小于理牌前时 一定要使用理牌方案
            ZhadanNumHandle(serverNumList, out before_danpaiNum, out before_zhadanNum);


            List<int> listHei = new List<int>(17);

            List<int> listHong = new List<int>(17);


            // 2重新分析牌的花色，提出出来不同的牌堆
            int type = fengRenPeiNum % 13;
            // Sorts every card into exactly one place: listWang for 52 and above, listFeng for the
            // matching cards, otherwise Hong below 39 and Hei from 39 to 51. The listHong and
            // listHei copies keep repeats, while cardListHong and cardListHei keep each value
            // once.
            foreach (var VARIABLE in serverNumList)
            {
                if (VARIABLE >= 52)
                {
                    listWang.Add(VARIABLE);
                    continue;
                }

                if (VARIABLE % 13 == type && VARIABLE / 13 == 2)
                {
                    listFeng.Add(VARIABLE);
                    continue;
                }

                if (VARIABLE < 39)
                {
                    if (!cardListHong.Contains(VARIABLE))
                    {
                        cardListHong.Add(VARIABLE);
                    }

                    listHong.Add(VARIABLE);
                }
                else
                {
                    if (!cardListHei.Contains(VARIABLE))
                    {
                        cardListHei.Add(VARIABLE);
                    }

                    listHei.Add(VARIABLE);
                }
            }

            // A group can hold a run only if its distinct values plus all Feng cards reach five.
            // Example: 3 distinct Hong values and 2 Feng cards give 5, so Hong is searched.
            bool isHongtaoGreater5 = (cardListHong.Count + listFeng.Count) >= 5;
            bool isHeitaoGreater5 = (cardListHei.Count + listFeng.Count) >= 5;


            // Neither group can make a run, so the shared lists are emptied here as well. Without
            // that, the next call would start with these cards already present.
            if (!isHongtaoGreater5 && !isHeitaoGreater5)
            {
                before_danpaiNum = 0;
                before_zhadanNum = 0;
                listWang.Clear();
                cardListHong.Clear();
                cardListHei.Clear();
                listFeng.Clear();
                // 所有花色的同花都<5直接返回
                return null;
            }

            // Sorting makes the start points run from low to high. On ties, later candidates can
            // replace earlier ones, so the order of start points affects which plan wins.
            cardListHong.Sort();
            cardListHei.Sort();

            // With more than two cards in listWang, at most two runs in total are requested per
            // split. Otherwise up to three are requested. Each split named below asks for at least
            // one run.
            if (listWang.Count > 2)
            {
                if (isHongtaoGreater5 & isHeitaoGreater5)
                {
                    CheckTonghuaByCheckNum(listHong, listHei, 0, 1);
                    CheckTonghuaByCheckNum(listHong, listHei, 0, 2);
                    CheckTonghuaByCheckNum(listHong, listHei, 1, 0);
                    CheckTonghuaByCheckNum(listHong, listHei, 1, 1);
                    CheckTonghuaByCheckNum(listHong, listHei, 2, 0);
                }

                if (isHongtaoGreater5 && !isHeitaoGreater5)
                {
                    CheckTonghuaByCheckNum(listHong, listHei, 1, 0);
                    CheckTonghuaByCheckNum(listHong, listHei, 2, 0);
                }

                // Reached only when Hei alone has enough cards, since the case where neither group
                // qualifies has already returned.
                if (!isHongtaoGreater5)
                {
                    CheckTonghuaByCheckNum(listHong, listHei, 0, 1);
                    CheckTonghuaByCheckNum(listHong, listHei, 0, 2);
                }
            }
            else
            {
                if (isHongtaoGreater5 & isHeitaoGreater5)
                {
                    CheckTonghuaByCheckNum(listHong, listHei, 0, 1);
                    CheckTonghuaByCheckNum(listHong, listHei, 0, 2);
                    CheckTonghuaByCheckNum(listHong, listHei, 0, 3);
                    CheckTonghuaByCheckNum(listHong, listHei, 1, 0);
                    CheckTonghuaByCheckNum(listHong, listHei, 1, 1);
                    CheckTonghuaByCheckNum(listHong, listHei, 1, 2);
                    CheckTonghuaByCheckNum(listHong, listHei, 2, 0);
                    CheckTonghuaByCheckNum(listHong, listHei, 2, 1);
                    CheckTonghuaByCheckNum(listHong, listHei, 3, 0);
                }

                if (isHongtaoGreater5 && !isHeitaoGreater5)
                {
                    CheckTonghuaByCheckNum(listHong, listHei, 1, 0);
                    CheckTonghuaByCheckNum(listHong, listHei, 2, 0);
                    CheckTonghuaByCheckNum(listHong, listHei, 3, 0);
                }

                if (!isHongtaoGreater5)
                {
                    CheckTonghuaByCheckNum(listHong, listHei, 0, 1);
                    CheckTonghuaByCheckNum(listHong, listHei, 0, 2);
                    CheckTonghuaByCheckNum(listHong, listHei, 0, 3);
                }
            }

            // The shared lists are cleared only after every candidate has been built. The plan
            // constructor reads listWang, so clearing earlier would drop those cards from every
            // plan.
            before_danpaiNum = 0;
            before_zhadanNum = 0;
            listWang.Clear();
            cardListHong.Clear();
            cardListHei.Clear();
            listFeng.Clear();

            return superGuanEggLiPaiResult;
        }


        /// <summary>
        /// 用同花的数量来遍历
        /// </summary>
        private static void CheckTonghuaByCheckNum(List<int> hongList, List<int> heiList, int hongNum, int heiNum)
        {
            // Tries every split of the Feng cards between Hong and Hei whose total does not exceed
            // listFeng.Count. Example: 2 Feng cards give (0,0), (0,1), (0,2), (1,0), (1,1), (2,0).
            // A count outside 0 to 4 adds no candidates.
            if (listFeng.Count == 0)
            {
                CheckTonghuaByFengrenNum(hongList, heiList, hongNum, heiNum, 0, 0);
            }
            else if (listFeng.Count == 1)
            {
                CheckTonghuaByFengrenNum(hongList, heiList, hongNum, heiNum, 0, 0);
                CheckTonghuaByFengrenNum(hongList, heiList, hongNum, heiNum, 0, 1);
                CheckTonghuaByFengrenNum(hongList, heiList, hongNum, heiNum, 1, 0);
            }
            else if (listFeng.Count == 2)
            {
                CheckTonghuaByFengrenNum(hongList, heiList, hongNum, heiNum, 0, 0);
                CheckTonghuaByFengrenNum(hongList, heiList, hongNum, heiNum, 0, 1);
                CheckTonghuaByFengrenNum(hongList, heiList, hongNum, heiNum, 0, 2);
                CheckTonghuaByFengrenNum(hongList, heiList, hongNum, heiNum, 1, 0);
                CheckTonghuaByFengrenNum(hongList, heiList, hongNum, heiNum, 1, 1);
                CheckTonghuaByFengrenNum(hongList, heiList, hongNum, heiNum, 2, 0);
            }
            else if (listFeng.Count == 3)
            {
                CheckTonghuaByFengrenNum(hongList, heiList, hongNum, heiNum, 0, 0);
                CheckTonghuaByFengrenNum(hongList, heiList, hongNum, heiNum, 0, 1);
                CheckTonghuaByFengrenNum(hongList, heiList, hongNum, heiNum, 0, 2);
                CheckTonghuaByFengrenNum(hongList, heiList, hongNum, heiNum, 0, 3);
                CheckTonghuaByFengrenNum(hongList, heiList, hongNum, heiNum, 1, 0);
                CheckTonghuaByFengrenNum(hongList, heiList, hongNum, heiNum, 1, 1);
                CheckTonghuaByFengrenNum(hongList, heiList, hongNum, heiNum, 1, 2);
                CheckTonghuaByFengrenNum(hongList, heiList, hongNum, heiNum, 2, 0);
                CheckTonghuaByFengrenNum(hongList, heiList, hongNum, heiNum, 2, 1);
                CheckTonghuaByFengrenNum(hongList, heiList, hongNum, heiNum, 3, 0);
            }
            else if (listFeng.Count == 4)
            {
                CheckTonghuaByFengrenNum(hongList, heiList, hongNum, heiNum, 0, 0);
                CheckTonghuaByFengrenNum(hongList, heiList, hongNum, heiNum, 0, 1);
                CheckTonghuaByFengrenNum(hongList, heiList, hongNum, heiNum, 0, 2);
                CheckTonghuaByFengrenNum(hongList, heiList, hongNum, heiNum, 0, 3);
                CheckTonghuaByFengrenNum(hongList, heiList, hongNum, heiNum, 0, 4);
                CheckTonghuaByFengrenNum(hongList, heiList, hongNum, heiNum, 1, 0);
                CheckTonghuaByFengrenNum(hongList, heiList, hongNum, heiNum, 1, 1);
                CheckTonghuaByFengrenNum(hongList, heiList, hongNum, heiNum, 1, 2);
                CheckTonghuaByFengrenNum(hongList, heiList, hongNum, heiNum, 1, 3);
                CheckTonghuaByFengrenNum(hongList, heiList, hongNum, heiNum, 2, 0);
                CheckTonghuaByFengrenNum(hongList, heiList, hongNum, heiNum, 2, 1);
                CheckTonghuaByFengrenNum(hongList, heiList, hongNum, heiNum, 2, 2);
                CheckTonghuaByFengrenNum(hongList, heiList, hongNum, heiNum, 3, 0);
                CheckTonghuaByFengrenNum(hongList, heiList, hongNum, heiNum, 3, 1);
                CheckTonghuaByFengrenNum(hongList, heiList, hongNum, heiNum, 4, 0);
            }
        }

        private static void CheckTonghuaByFengrenNum(List<int> hongList, List<int> heiList, int hongNum, int heiNum,
            int fengrenHong,
            int fengrenHei)
        {
            // When no Hong run is wanted, only Hei is searched. All Hong cards then go straight
            // into the remainder.
            if (hongNum == 0)
            {
                for (int i = 0; i < cardListHei.Count; i++)
                {
                    Dictionary<int, List<EggCardInfo>> heiTonghua;

                    List<EggCardInfo> remainCardList = new List<EggCardInfo>();
                    int remainFengrenpeiNum = fengrenHei;
                    // Each distinct Hei value is used as the lower bound for the search, capped at
                    // 48 so the five-card window does not run past the Hei values.
                    int startNum = Mathf.Min(cardListHei[i], 48);
                    FindTonghua(heiList, startNum,
                        fengrenHei, heiNum, out heiTonghua, out remainCardList, out remainFengrenpeiNum);

                    // 如果找到了黑桃同花 那么加上红桃的所有牌 和 黑桃剩余的牌
                    if (heiTonghua.Count == heiNum)
                    {
                        // These remainder cards and the run cards below are built with the
                        // manager's fengRenPeiNum, not the method's parameter.
                        for (int j = 0; j < hongList.Count; j++)
                        {
                            EggCardInfo info = new EggCardInfo(hongList[j],
                                MonoSingleton<DDZSuperGuanEggManager>.Instance.fengRenPeiNum, false);
                            remainCardList.Add(info);
                        }

                        // Feng cards that go back into the remainder are those never handed to Hei
                        // plus those handed over but not used. Example: 3 Feng cards, 2 handed to
                        // Hei, 1 unused gives 3 - 2 + 1 = 2 copies.
                        int remianFengNum = listFeng.Count - fengrenHei + remainFengrenpeiNum;
                        if (remianFengNum > 0)
                        {
                            for (int j = 0; j < remianFengNum; j++)
                            {
                                EggCardInfo info = new EggCardInfo(listFeng[0],
                                    MonoSingleton<DDZSuperGuanEggManager>.Instance.fengRenPeiNum, false);
                                remainCardList.Add(info);
                            }
                        }

                        TryUpdateBestPlan(new SuperGuanEggLiPaiPlan(remainCardList, heiTonghua));
                    }
                }

                return;
            }


            // Hong is searched once for each distinct Hong start value, capped at 35. A candidate
            // is only made when exactly hongNum runs are found.
            for (int i = 0; i < cardListHong.Count; i++)
            {
                Dictionary<int, List<EggCardInfo>> hongTonghua;

                List<EggCardInfo> remainCardList = new List<EggCardInfo>();
                int remainFengrenpeiNum = fengrenHong;
                int startNum = Mathf.Min(cardListHong[i], 35);
                FindTonghua(hongList, startNum,
                    fengrenHong, hongNum, out hongTonghua, out remainCardList, out remainFengrenpeiNum);


                // 如果找到了红桃同花 那么加上黑桃的所有牌 和 红桃剩余的牌
                if (hongTonghua.Count == hongNum)
                {
                    // For each Hong result, every Hei start point is tried. The Hong leftovers are
                    // joined with each Hei leftover list.
                    if (heiNum > 0)
                    {
                        for (int j = 0; j < cardListHei.Count; j++)
                        {
                            Dictionary<int, List<EggCardInfo>> heiTonghua;

                            List<EggCardInfo> remainCardList1 = new List<EggCardInfo>();
                            int remainFengrenpeiNum1 = fengrenHei;
                            int startNum1 = Mathf.Min(cardListHei[j], 48);
                            FindTonghua(heiList, startNum1,
                                fengrenHei, heiNum, out heiTonghua, out remainCardList1, out remainFengrenpeiNum1);

                            // 如果找到了黑桃同花 那么加上红桃的所有牌 和 黑桃剩余的牌
                            if (heiTonghua.Count == heiNum)
                            {
                                for (int k = 0; k < remainCardList.Count; k++)
                                {
                                    remainCardList1.Add(remainCardList[k]);
                                }

                                // Leftover Feng cards equal the unassigned ones plus whatever each
                                // group's search left unused.
                                int remianFengNum = listFeng.Count - fengrenHei + remainFengrenpeiNum1 - fengrenHong +
                                                    remainFengrenpeiNum;
                                if (remianFengNum > 0)
                                {
                                    for (int k = 0; k < remianFengNum; k++)
                                    {
                                        EggCardInfo info = new EggCardInfo(listFeng[0],
                                            MonoSingleton<DDZSuperGuanEggManager>.Instance.fengRenPeiNum, false);
                                        remainCardList1.Add(info);
                                    }
                                }

                                // The Hong runs are added after the Hei runs, with keys continuing
                                // from heiTonghua.Count, so the keys stay 0, 1, 2 and so on.
                                foreach (var VARIABLE in hongTonghua)
                                {
                                    heiTonghua.Add(heiTonghua.Count, VARIABLE.Value);
                                }

                                TryUpdateBestPlan(new SuperGuanEggLiPaiPlan(remainCardList1,
                                    heiTonghua));
                            }
                        }
                    }
                    else
                    {
                        // When no Hei run is wanted, every Hei card joins the Hong leftovers
                        // unchanged.
                        for (int k = 0; k < heiList.Count; k++)
                        {
                            EggCardInfo info = new EggCardInfo(heiList[k],
                                MonoSingleton<DDZSuperGuanEggManager>.Instance.fengRenPeiNum, false);
                            remainCardList.Add(info);
                        }

                        int remianFengNum = listFeng.Count - fengrenHong + remainFengrenpeiNum;
                        if (remianFengNum > 0)
                        {
                            for (int k = 0; k < remianFengNum; k++)
                            {
                                EggCardInfo info = new EggCardInfo(listFeng[0],
                                    MonoSingleton<DDZSuperGuanEggManager>.Instance.fengRenPeiNum, false);
                                remainCardList.Add(info);
                            }
                        }

                        TryUpdateBestPlan(new SuperGuanEggLiPaiPlan(remainCardList, hongTonghua));
                    }
                }
            }
        }


        private static void TryUpdateBestPlan(SuperGuanEggLiPaiPlan plan)
        {
            // The checks run in sequence against the current best, which may just have been
            // replaced. The ranking is: more bombs wins, then fewer singles, then more runs, and
            // finally a first run whose first card has a lower or equal value % 13. Because of the
            // "or equal", a later plan wins a full tie.
            if (superGuanEggLiPaiResult != null)
            {
                if (plan.ZhadanNum > superGuanEggLiPaiResult.ZhadanNum)
                {
                    superGuanEggLiPaiResult = plan;
                }

                // 炸弹个数相等
                if (plan.ZhadanNum == superGuanEggLiPaiResult.ZhadanNum)
                {
                    // 单牌数量少
                    if (plan.DanpaiNum < superGuanEggLiPaiResult.DanpaiNum)
                    {
                        superGuanEggLiPaiResult = plan;
                    }

                    // 单牌数量相等
                    if (plan.DanpaiNum == superGuanEggLiPaiResult.DanpaiNum)
                    {
                        // 同花更多
                        if (plan.TonghuaDic.Count > superGuanEggLiPaiResult.TonghuaDic.Count)
                        {
                            superGuanEggLiPaiResult = plan;
                        }

                        // 同花数量一致的情况下
                        if (plan.TonghuaDic.Count == superGuanEggLiPaiResult.TonghuaDic.Count)
                        {
                            // Every plan has at least one run, because a plan is only built when
                            // the requested run count, which is always at least one, is met. So
                            // ElementAt(0) has an entry here.
                            var superGuanEggLiPaiResultFirstTonghua = superGuanEggLiPaiResult.TonghuaDic.ElementAt(0);
                            var planFirstTonghua = plan.TonghuaDic.ElementAt(0);
                            //牌点数小的优先
                            if (planFirstTonghua.Value[0].ServerNum % 13 <= superGuanEggLiPaiResultFirstTonghua.Value[0].ServerNum % 13)
                            {
                                superGuanEggLiPaiResult = plan;
                            }
                        }
                    }
                }
            }
            else
            {
                // 如果求出来的理牌方案炸弹数量比最开始的多  那么使用理牌方案
                if (plan.ZhadanNum > before_zhadanNum)
                {
                    // The first candidate must beat the hand as it was before the split: it is
                    // accepted with more bombs than before the split.
                    superGuanEggLiPaiResult = plan;
                }

                // 如果求出来的理牌方案炸弹数量和最开始的相同且单牌数量比最开始的小 那么使用理牌方案
                if (plan.ZhadanNum == before_zhadanNum && plan.DanpaiNum <= before_danpaiNum)
                {
                    // With the same number of bombs, it is also accepted when it has no more
                    // singles than before the split.
                    superGuanEggLiPaiResult = plan;
                }
            }
        }


        /// <summary>
        /// 从所有的手牌中去搜寻几个同花
        /// </summary>
        /// <param name="cardList">所有的牌</param>
        /// <param name="tonghuaNum">同花数量</param>
        /// <param name="remainCardList">剩余的牌</param>
        private static void FindTonghua(List<int> cardList, int startNum, int useFengrenpeiNum, int tonghuaNum,
            out Dictionary<int, List<EggCardInfo>> tonghuaResult, out List<EggCardInfo> remainCardList,
            out int remainFengrenpeiNum)
        {
            // 先给牌从小到大排序
            cardList.Sort();

            // The cardList.Sort above reorders the caller's list in place. Runs are stored under
            // keys 0, 1, 2 and so on, in the order they are found.
            Dictionary<int, List<EggCardInfo>> tonghuaDic = new Dictionary<int, List<EggCardInfo>>(4);

            // 找出来的牌
            List<int> allCardList = new List<int>();

            // A working copy is used because cards are removed from it each time a run is taken.
            for (int i = 0; i < cardList.Count; i++)
            {
                allCardList.Add(cardList[i]);
            }

            List<int> haveUsedCardList = new List<int>();


            // This counts the Feng cards still available to this search. It starts at the amount
            // handed to the group and drops as runs use them.
            int userFengrenNum = useFengrenpeiNum;
            int index = 0;
            for (int i = 0; i < allCardList.Count; i++)
            {
                // The search stops once enough runs are found, or once the cards left plus the
                // available Feng cards cannot fill five. The outer loop index still advances after
                // a reset, so the loop also ends when it reaches the shrunken count.
                if (tonghuaDic.Count >= tonghuaNum || allCardList.Count + userFengrenNum < 5)
                {
                    break;
                }


                int tonghuaCount = 0;
                // 当前搜寻的牌
                int currentMinNum = Mathf.Max(allCardList[index], startNum);
                // The uncapped start value is kept because the card taken for the run is the start
                // value itself, not the capped one.
                int originCurrentMinNum = currentMinNum;
                // Starts above 48 are capped, so the window is 48 to 51. Because 48 % 13 is 9, the
                // fifth card looked for is 48 - 9 = 39.
                if (currentMinNum > 48)
                {
                    currentMinNum = 48;
                }


                // Starts from 35 to 38 all become 35. Since 35 % 13 is 9, the window checks 35 to
                // 38 plus 26.
                if (currentMinNum >= 35 && currentMinNum < 39)
                {
                    currentMinNum = 35;
                }

                if (allCardList.Contains(currentMinNum))
                {
                    tonghuaCount++;
                }

                // 找黑桃中间的那个顺
                if (currentMinNum == 26|| currentMinNum == 39)
                {
                    // From a start of 26 or 39, the start card is counted, and then the window
                    // moves up by five. A start of 39 therefore checks 39, 45, 46, 47 and 48,
                    // because 44 % 13 is 5 and so 44 + 4 is checked.
                    currentMinNum += 5;
                }


                if (allCardList.Contains(currentMinNum + 1))
                {
                    tonghuaCount++;
                }

                if (allCardList.Contains(currentMinNum + 2))
                {
                    tonghuaCount++;
                }

                if (allCardList.Contains(currentMinNum + 3))
                {
                    tonghuaCount++;
                }

                // When the window start has remainder 9, the fifth card is taken from the bottom
                // of the group (start - 9) instead of start + 4.
                if (currentMinNum % 13 == 9)
                {
                    if (allCardList.Contains(currentMinNum - 9))
                    {
                        tonghuaCount++;
                    }
                }
                else
                {
                    if (allCardList.Contains(currentMinNum + 4))
                    {
                        tonghuaCount++;
                    }
                }

                // 如果满足5 则当前的牌组成一个同花
                if (tonghuaCount + userFengrenNum >= 5)
                {
                    // Missing cards are covered from the available Feng cards. Example: 3 matches
                    // with 2 Feng available leaves 3 + 2 - 5 = 0 Feng cards.
                    userFengrenNum = tonghuaCount + userFengrenNum - 5;
                    // 重新清空剩余的牌 从现在的所有的牌中去除搜寻到同花里面的牌 剩下的就是剩余的牌
                    haveUsedCardList.Clear();

                    List<int> realUsedCardList = new List<int>();
                    // Splits the working list in two. Only one copy of each matched value goes
                    // into the run, and duplicates and every other card go to the leftover list
                    // that becomes the new working list.
                    for (int j = 0; j < allCardList.Count; j++)
                    {
                        if (allCardList[j] == originCurrentMinNum ||
                            allCardList[j] == currentMinNum + 1 || allCardList[j] == currentMinNum + 2 ||
                            allCardList[j] == currentMinNum + 3)
                        {
                            if (!realUsedCardList.Contains(allCardList[j]))
                            {
                                realUsedCardList.Add(allCardList[j]);
                                continue;
                            }
                        }

                        if (currentMinNum % 13 == 9)
                        {
                            if (allCardList[j] == currentMinNum - 9)
                            {
                                if (!realUsedCardList.Contains(allCardList[j]))
                                {
                                    realUsedCardList.Add(allCardList[j]);
                                    continue;
                                }
                            }
                        }
                        else
                        {
                            if (allCardList[j] == currentMinNum + 4)
                            {
                                if (!realUsedCardList.Contains(allCardList[j]))
                                {
                                    realUsedCardList.Add(allCardList[j]);
                                    continue;
                                }
                            }
                        }

                        haveUsedCardList.Add(allCardList[j]);
                    }

                    // 找到的牌不足5张时 用风人配补足
                    if (realUsedCardList.Count < 5)
                    {
                        // Gaps are filled with copies of listFeng[0], so the run always has five
                        // entries. This relies on listFeng holding a card whenever matches alone
                        // are short.
                        int realCount = realUsedCardList.Count;
                        for (int j = 0; j < 5 - realCount; j++)
                        {
                            realUsedCardList.Add(listFeng[0]);
                        }
                    }

                    List<EggCardInfo> realFiveList = new List<EggCardInfo>();
                    for (int j = 0; j < realUsedCardList.Count; j++)
                    {
                        EggCardInfo info = new EggCardInfo(realUsedCardList[j],
                            MonoSingleton<DDZSuperGuanEggManager>.Instance.fengRenPeiNum, false);
                        realFiveList.Add(info);
                    }

                    // Each run is stored under the current count as its key.
                    tonghuaDic.Add(tonghuaDic.Count, realFiveList);

                    allCardList.Clear();
                    for (int j = 0; j < haveUsedCardList.Count; j++)
                    {
                        allCardList.Add(haveUsedCardList[j]);
                    }

                    // 加完牌重置index为0
                    index = 0;
                }
                else
                {
                    // When no run starts here, the next smaller-to-larger card becomes the
                    // candidate start. After a run is found, the index instead goes back to 0,
                    // since the working list has changed.
                    index++;
                }
            }

            // Whatever was not taken into a run becomes the remainder, built with the manager's
            // fengRenPeiNum.
            remainCardList = new List<EggCardInfo>();
            for (int i = 0; i < allCardList.Count; i++)
            {
                EggCardInfo info = new EggCardInfo(allCardList[i],
                    MonoSingleton<DDZSuperGuanEggManager>.Instance.fengRenPeiNum, false);
                remainCardList.Add(info);
            }

            // Feng cards handed to this search but not used are reported back, so the caller can
            // return them to the remainder.
            remainFengrenpeiNum = userFengrenNum;
            tonghuaResult = tonghuaDic;
        }
    }


    /// <summary>
    /// One candidate split: the runs, the leftover cards and their derived counts. Everything is
    /// computed once, in the constructor.
    /// </summary>
    public class SuperGuanEggLiPaiPlan
    {
        /// <summary>
        /// Base score. The constructor adds bombs and subtracts singles from it.
        /// </summary>
        private int _score = 20;
        private int _zhadanNum;
        private int _danpaiNum;
        private List<EggCardInfo> _remainCardList;
        private Dictionary<int, List<EggCardInfo>> _tonghuaDic;


        public int Score => _score;

        public int ZhadanNum => _zhadanNum;

        public int DanpaiNum => _danpaiNum;

        public List<EggCardInfo> RemainCardList => _remainCardList;

        public Dictionary<int, List<EggCardInfo>> TonghuaDic => _tonghuaDic;

        public SuperGuanEggLiPaiPlan(List<EggCardInfo> remainCardList, Dictionary<int, List<EggCardInfo>> tonghuaDic)
        {
            _remainCardList = remainCardList;
            _tonghuaDic = tonghuaDic;

            // The cards in listWang are added to the caller's remainder list itself, not to a
            // copy. They never count as bombs or singles, because ZhadanNumHandle skips values of
            // 52 and above.
            for (int i = 0; i < DDZSuperGuanEggCardLiPaiHelper.listWang.Count; i++)
            {
                EggCardInfo info = new EggCardInfo(DDZSuperGuanEggCardLiPaiHelper.listWang[i],
                    MonoSingleton<DDZSuperGuanEggManager>.Instance.fengRenPeiNum, false);
                _remainCardList.Add(info);
            }

            List<int> remainCardListNum = new List<int>();
            for (int i = 0; i < remainCardList.Count; i++)
            {
                remainCardListNum.Add(remainCardList[i].ServerNum);
            }

            // Bombs and singles are counted over the remaining cards only, since the run cards are
            // kept in the separate dictionary.
            DDZSuperGuanEggCardLiPaiHelper.ZhadanNumHandle(remainCardListNum, out _danpaiNum, out _zhadanNum);


            int tonghuaNum = 0;
            if (tonghuaDic != null)
            {
                tonghuaNum = tonghuaDic.Count;
            }

            // Each run counts as one more bomb in the plan's totals. A null dictionary adds
            // nothing.
            _zhadanNum += tonghuaNum;

            // Example: 2 bombs among the leftovers plus 1 run gives zhadanNum 3, and with 3
            // singles the score is 20 + 3 - 3 = 20.
            _score = _score + _zhadanNum - _danpaiNum;
        }
    }
}
