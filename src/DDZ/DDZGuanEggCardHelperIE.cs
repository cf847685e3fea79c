/*
 * Builds the list of hint plays that can beat the cards on the table, splitting the work between a
 * Unity coroutine and one background thread. Tips waits for any earlier run to end, stores its
 * arguments in static fields, starts THTips on a new thread, then polls isRunning each frame until
 * the thread clears it. THTips scores the cards to beat and, based on the played card type,
 * appends hints to allTips: first from the unlocked cards, then from locked groups, then from the
 * whole hand. Because all state is static, only one request runs at a time, and allTips is
 * complete only once the coroutine has ended.
 */
using System.Collections;
using System.Collections.Generic;
using System.Threading;
using UnityEngine;

namespace DDZ
{
    /// <summary>
    /// 提示算法
    /// </summary>
    public class DDZGuanEggCardHelperIE : object
    {
        #region 给外部用的

        /// <summary>
        /// 所有提示
        /// </summary>
        public static List<List<int>> allTips;
        /// <summary>
        /// Hints found by searching every card in hand, locked ones included. THTips assigns it in
        /// each handled case and appends it to allTips, so after a run it holds only the whole-hand
        /// part.
        /// </summary>
        public static List<List<int>> tempAllCardTips;

        /// <summary>
        /// Inputs for the worker thread, set by Tips just before the thread starts. They refer to
        /// the caller's lists rather than copies, and the worker reads them while the coroutine is
        /// still yielding.
        /// </summary>
        private static List<int> _unLockedCards;
        /// <summary>
        /// Each inner list is one locked group. The locked-card steps classify and add each group
        /// as a whole and never split it.
        /// </summary>
        private static List<List<int>> _lockedGroupCards;

        private static List<int> allcards;
        private static List<int> upcards;
        /// <summary>
        /// Played card type that selects the case in THTips. Any value without a case leaves
        /// allTips as an empty list.
        /// </summary>
        private static int outedCardType;

        /// <summary>
        /// When true, GetTopCardsValue receives type 15 instead of outedCardType, while the switch
        /// in THTips still uses outedCardType.
        /// </summary>
        private static bool outedIsTonghua;

        #endregion

        #region 内部用的

        /// <summary>
        /// True from the moment Tips claims a run until THTips finishes. The coroutine polls it
        /// every frame instead of joining the thread, so the Unity main thread does not block while
        /// waiting.
        /// </summary>
        private static bool isRunning;
        /// <summary>
        /// Stays non-null until the coroutine sees the worker finish, so a new Tips call waits for
        /// the previous coroutine to clean up, not just for the thread to end.
        /// </summary>
        private static Thread runningTh;

        /// <summary>
        /// 风韧需要配几的牌，我要出的牌
        /// </summary>
        private static int fengRenPeiNum;

        #endregion

        /// <summary>
        /// 提示
        /// </summary>
        /// <param name="allcards">  手上的所有牌  </param>
        /// <param name="unLockedCards"> 未上锁的牌 </param>
        /// <param name="lockGroupCards"> 上锁的牌 </param>
        /// <param name="upcards"> 要管的牌(要出的牌用这个参数) </param>
        /// <param name="outedCardType"> 对手的牌类型 </param>
        /// <param name="fengRenPeiNum"> 风韧配几 ( 如果没配就是 15 或 16 , 黑桃A出了不算，别人要顶，顶的是黑桃A出的牌 ) </param>
        /// <param name="isOutCardTongHua"> 我要出的牌是否同花的 </param>
        /// <returns></returns>
        public static IEnumerator Tips(List<int> allcards, List<int> unLockedCards, List<List<int>> lockGroupCards, List<int> upcards, int outedCardType, int fengRenPeiNum, bool isOutCardTongHua)
        {
            //等上一个线程结束后再新开
            while (isRunning || runningTh != null)
            {
                yield return null;
            }
            // The loop only exits once the previous worker has finished, so every static field
            // below still belongs to that earlier request until this point. The extra yield waits
            // one more frame before those fields are replaced. The run is claimed first, so
            // another Tips call in the same frame keeps waiting.
            isRunning = true;
            yield return null;

            DDZGuanEggCardHelperIE.allcards = allcards;
            _unLockedCards = unLockedCards;
            _lockedGroupCards = lockGroupCards;
            DDZGuanEggCardHelperIE.upcards = upcards;
            DDZGuanEggCardHelperIE.outedCardType = outedCardType;
            outedIsTonghua = isOutCardTongHua;
            DDZGuanEggCardHelperIE.fengRenPeiNum = fengRenPeiNum;
            // Fresh lists are created for each request, so code still holding the previous allTips
            // keeps the old results instead of seeing them change.
            allTips = new List<List<int>>();
            tempAllCardTips = new List<List<int>>();//所有牌里（包括已上锁的）算出来的牌组

            isRunning = true;

            // THTips takes no arguments. It reads the static fields set above and signals
            // completion only by clearing isRunning.
            runningTh = new Thread(THTips);
            runningTh.Start();


            while (isRunning)
            {
                yield return null;
            }

            // Releasing the thread reference last lets the next waiting Tips call go ahead on a
            // later frame.
            runningTh = null;
        }

        /// <summary>
        /// 进线程算法
        /// </summary>
        private static void THTips()
        {
            //顶的信息
            Dictionary<int, List<int>> unLockeCardTongHuaShunDic;
            Dictionary<int, int> unLockeBombxianq;
            List<int> unLockeChucky8;

            //解析顶的牌的信息
            DDZGuanEggCardHelperVersion2.GetCardsInfo(_unLockedCards, fengRenPeiNum, out unLockeCardTongHuaShunDic, out unLockeBombxianq, out unLockeChucky8);

            //顶牌的值(直接根据这个值去判断能不能管 )
            int upCardsValue = DDZGuanEggCardHelperVersion2.GetTopCardsValue(upcards, outedIsTonghua ? 15 : outedCardType, fengRenPeiNum);


            //要管的牌的信息
            Dictionary<int, List<int>> allcardsTongHuaShunDic;
            Dictionary<int, int> allBombs;
            List<int> allChucky8;

            //解析要找的牌的信息
            DDZGuanEggCardHelperVersion2.GetCardsInfo(allcards, fengRenPeiNum, out allcardsTongHuaShunDic, out allBombs, out allChucky8);

            //===============================

            int bombType, bombNum2;
            // Locked bombs of the same bomb type and a higher number, collected in the bomb case
            // and sorted before they are added.
            List<EggCardTongHuaShunGroup> upperThanLockedTh;

            // Every case appends in the same order: hints from the unlocked cards first, then
            // qualifying locked groups, then hints from the whole hand. Types 4, 9 to 12 and any
            // other value have no case, so allTips stays as the empty list Tips created.
            switch (outedCardType)
            {
                case 1: //单
                    allTips = DDZGuanEggCardHelperVersion2.GetDanTipBySort(_unLockedCards, unLockeCardTongHuaShunDic, unLockeBombxianq, unLockeChucky8, upCardsValue, fengRenPeiNum);
                    // Adds locked groups of the same type with a higher value, then every locked
                    // bomb, between the unlocked-card hints and the whole-hand hints.
                    AddLockedCardsToAllTips((int)EDdzCardType.DAN, upCardsValue);

                    //还要找上锁和未上锁的牌
                    tempAllCardTips = DDZGuanEggCardHelperVersion2.GetDanTipBySort(allcards, allcardsTongHuaShunDic, allBombs, allChucky8, upCardsValue, fengRenPeiNum);
                    if (tempAllCardTips.Count > 0)
                    {
                        allTips.AddRange(tempAllCardTips);
                    }

                    break;

                case 2: //对子
                    allTips = DDZGuanEggCardHelperVersion2.GetDuiTipBySort(_unLockedCards, unLockeCardTongHuaShunDic, unLockeBombxianq, unLockeChucky8, upCardsValue, fengRenPeiNum);
                    AddLockedCardsToAllTips((int)EDdzCardType.DUIZI, upCardsValue);

                    //还要找上锁和未上锁的牌
                    tempAllCardTips = DDZGuanEggCardHelperVersion2.GetDuiTipBySort(allcards, allcardsTongHuaShunDic, allBombs, allChucky8, upCardsValue, fengRenPeiNum);
                    if (tempAllCardTips.Count > 0)
                    {
                        allTips.AddRange(tempAllCardTips);
                    }

                    break;

                case 3: //三张
                    allTips = DDZGuanEggCardHelperVersion2.GetSanzhangTipBySort(_unLockedCards, unLockeCardTongHuaShunDic, unLockeBombxianq, unLockeChucky8, upCardsValue, fengRenPeiNum);
                    AddLockedCardsToAllTips((int)EDdzCardType.SANZHANG, upCardsValue);

                    //还要找上锁和未上锁的牌
                    tempAllCardTips = DDZGuanEggCardHelperVersion2.GetSanzhangTipBySort(allcards, allcardsTongHuaShunDic, allBombs, allChucky8, upCardsValue, fengRenPeiNum);
                    if (tempAllCardTips.Count > 0)
                    {
                        allTips.AddRange(tempAllCardTips);
                    }

                    break;

                case 5: //三带一对
                    allTips = DDZGuanEggCardHelperVersion2.GetSanDai2TipBySort(_unLockedCards, unLockeCardTongHuaShunDic, unLockeBombxianq, unLockeChucky8, upCardsValue, fengRenPeiNum); ;
                    AddLockedCardsToAllTips((int)EDdzCardType.SANDAI2, upCardsValue);

                    //还要找上锁和未上锁的牌
                    tempAllCardTips = DDZGuanEggCardHelperVersion2.GetSanDai2TipBySort(allcards, allcardsTongHuaShunDic, allBombs, allChucky8, upCardsValue, fengRenPeiNum);
                    if (tempAllCardTips.Count > 0)
                    {
                        allTips.AddRange(tempAllCardTips);
                    }

                    break;

                case 6: //单顺
                    // Sequence types also pass upcards.Count, the length of the played group,
                    // which cases 1 to 5 do not.
                    allTips = DDZGuanEggCardHelperVersion2.GetDanShunTipBySort(_unLockedCards, unLockeCardTongHuaShunDic, unLockeBombxianq, unLockeChucky8, upCardsValue, upcards.Count, fengRenPeiNum);
                    AddLockedCardsToAllTips((int)EDdzCardType.DANSHUN, upCardsValue);

                    //还要找上锁和未上锁的牌
                    tempAllCardTips = DDZGuanEggCardHelperVersion2.GetDanShunTipBySort(allcards, allcardsTongHuaShunDic, allBombs, allChucky8, upCardsValue, upcards.Count, fengRenPeiNum);
                    if (tempAllCardTips.Count > 0)
                    {
                        allTips.AddRange(tempAllCardTips);
                    }

                    break;

                case 7: //双顺
                    allTips = DDZGuanEggCardHelperVersion2.GetShuangShunTipBySort(_unLockedCards, unLockeCardTongHuaShunDic, unLockeBombxianq, unLockeChucky8, upCardsValue, upcards.Count, fengRenPeiNum);
                    AddLockedCardsToAllTips((int)EDdzCardType.SHUANGSHUN, upCardsValue);

                    //还要找上锁和未上锁的牌
                    tempAllCardTips = DDZGuanEggCardHelperVersion2.GetShuangShunTipBySort(allcards, allcardsTongHuaShunDic, allBombs, allChucky8, upCardsValue, upcards.Count, fengRenPeiNum);
                    if (tempAllCardTips.Count > 0)
                    {
                        allTips.AddRange(tempAllCardTips);
                    }

                    break;

                case 8: //三张顺
                    allTips = DDZGuanEggCardHelperVersion2.GetSanShunTipBySort(_unLockedCards, unLockeCardTongHuaShunDic, unLockeBombxianq, unLockeChucky8, upCardsValue, upcards.Count, fengRenPeiNum);
                    AddLockedCardsToAllTips((int)EDdzCardType.SANSHUN, upCardsValue);

                    //还要找上锁和未上锁的牌
                    tempAllCardTips = DDZGuanEggCardHelperVersion2.GetSanShunTipBySort(allcards, allcardsTongHuaShunDic, allBombs, allChucky8, upCardsValue, upcards.Count, fengRenPeiNum);
                    if (tempAllCardTips.Count > 0)
                    {
                        allTips.AddRange(tempAllCardTips);
                    }

                    break;

                case 13: //炸弹

                    // Unlocked bombs come first. outedIsTonghua is passed here as well as into
                    // upCardsValue.
                    allTips = DDZGuanEggCardHelperVersion2.GetAllZha(_unLockedCards, unLockeCardTongHuaShunDic, unLockeBombxianq, unLockeChucky8, upCardsValue, upcards.Count, fengRenPeiNum,outedIsTonghua);//先添加未锁的牌

                    //顶的牌的炸弹类型
                    bombType = DDZGuanEggCardHelper.GetBombType(upcards, MonoSingleton<DDZGuanEggManager>.Instance.fengRenPeiNum, out bombNum2, upCardsValue);

                    //找到大于顶牌的炸弹并且是比配
                    upperThanLockedTh = new List<EggCardTongHuaShunGroup>();
                    for (int i = 0; i < _lockedGroupCards.Count; i++)
                    {
                        List<int> item = _lockedGroupCards[i];
                        // Each locked group goes through ConvertServerCardNumToLocal before it is
                        // classified. A group is a candidate only when GetCardType returns 13.
                        DDZGuanEggCardHelper.ConvertServerCardNumToLocal(item);
                        //如果是炸弹
                        int grouptype = 0;
                        if (DDZGuanEggCardHelper.GetCardType(item, MonoSingleton<DDZGuanEggManager>.Instance.fengRenPeiNum, out grouptype) == 13)
                        {
                            int bombNum;
                            int bombtype2 = DDZGuanEggCardHelper.GetBombType(item, MonoSingleton<DDZGuanEggManager>.Instance.fengRenPeiNum, out bombNum, grouptype);//不用管是同花顺众炸还是王炸

                            //和顶牌的炸弹相同且值>顶牌的值
                            if (bombtype2 == bombType && bombNum > bombNum2)
                            {
                                EggCardTongHuaShunGroup group = new EggCardTongHuaShunGroup(item, bombNum);
                                upperThanLockedTh.Add(group);
                            }
                        }
                    }

                    // Sorted ascending on SortNum, the ordering key each group was built with from
                    // its bomb number above.
                    upperThanLockedTh.Sort((a, b) => a.SortNum - b.SortNum);

                    for (int i = 0; i < upperThanLockedTh.Count; i++)
                    {
                        allTips.Add(upperThanLockedTh[i].CardsServerNumList);
                    }


                    //再添加所有的上锁炸弹
                    for (int i = 0; i < _lockedGroupCards.Count; i++)
                    {
                        List<int> item = _lockedGroupCards[i];
                        DDZGuanEggCardHelper.ConvertServerCardNumToLocal(item);
                        //如果是炸弹
                        int grouptype = 0;
                        if (DDZGuanEggCardHelper.GetCardType(item, MonoSingleton<DDZGuanEggManager>.Instance.fengRenPeiNum, out grouptype) == 13)
                        {
                            int bombNum;
                            int bombtype2 = DDZGuanEggCardHelper.GetBombType(item, MonoSingleton<DDZGuanEggManager>.Instance.fengRenPeiNum, out bombNum, grouptype);//不用管是同花顺众炸还是王炸
                            // A locked bomb with a greater bomb type is added whatever its number,
                            // in list order and without sorting. Same-type bombs are not added
                            // here, so they appear only through the filtered list above.
                            if (bombtype2 > bombType)
                            {
                                allTips.Add(item);
                            }
                        }
                    }

                    //再添加所有的上锁王炸
                    for (int i = 0; i < _lockedGroupCards.Count; i++)
                    {
                        List<int> item = _lockedGroupCards[i];
                        DDZGuanEggCardHelper.ConvertServerCardNumToLocal(item);

                        //如果是王炸
                        int grouptype = 0;
                        // Groups classified as type 14 are added without any comparison. They need
                        // their own pass because the loops above accept only type 13.
                        if (DDZGuanEggCardHelper.GetCardType(item, MonoSingleton<DDZGuanEggManager>.Instance.fengRenPeiNum, out grouptype) == 14)
                        {
                            allTips.Add(item);
                        }
                    }

                    //还要找上锁和未上锁的牌
                    tempAllCardTips = DDZGuanEggCardHelperVersion2.GetAllZha(allcards, allcardsTongHuaShunDic, allBombs, allChucky8, upCardsValue, upcards.Count, fengRenPeiNum, outedIsTonghua);
                    if (tempAllCardTips.Count > 0)
                    {
                        allTips.AddRange(tempAllCardTips);
                    }

                    break;
            }

            // Cleared only after allTips is fully built, so when the coroutine exits the results
            // are complete.
            isRunning = false;
        }

        /// <summary>
        /// 把 上了锁的 且和当前牌同牌型的，加到提示中
        /// </summary>
        /// <param name="compareCardType"></param>
        private static void AddLockedCardsToAllTips(int compareCardType, int upcardvalue)
        {
            // Locked groups of the requested type whose start value beats upcardvalue. The reverse
            // loop affects only the order among equal sort keys, because the list is sorted
            // afterwards.
            List<EggCardTongHuaShunGroup> upperThanLockedTh = new List<EggCardTongHuaShunGroup>();
            //同牌型、
            for (int i = _lockedGroupCards.Count - 1; i >= 0; i--)
            {
                List<int> item = _lockedGroupCards[i];
                DDZGuanEggCardHelper.ConvertServerCardNumToLocal(item);
                int starValue;
                int groupType = DDZGuanEggCardHelper.GetCardType(item, MonoSingleton<DDZGuanEggManager>.Instance.fengRenPeiNum, out starValue);
                // The compareCardType != 13 test guards both loops, so a bomb request adds nothing
                // here. Example: with upcardvalue 7, a same-type group with starValue 9 is added
                // and one with starValue 7 is not.
                if (compareCardType != 13 && groupType == compareCardType && starValue > upcardvalue)
                {
                    EggCardTongHuaShunGroup group = new EggCardTongHuaShunGroup(item, starValue);
                    upperThanLockedTh.Add(group);
                }
            }

            if (upperThanLockedTh.Count > 0)
            {
                // Ascending SortNum, built from starValue, puts the lowest qualifying group first.
                upperThanLockedTh.Sort((a, b) => a.SortNum - b.SortNum);
                for (int i = 0; i < upperThanLockedTh.Count; i++)
                {
                    allTips.Add(upperThanLockedTh[i].CardsServerNumList);
                }
            }

            //===================
            //再添加炸弹
            List<EggCardTongHuaShunGroup> upperThanLockedThZha = new List<EggCardTongHuaShunGroup>();
            for (int i = _lockedGroupCards.Count - 1; i >= 0; i--)
            {
                List<int> item = _lockedGroupCards[i];
                DDZGuanEggCardHelper.ConvertServerCardNumToLocal(item);
                int starValue;
                int groupType = DDZGuanEggCardHelper.GetCardType(item, MonoSingleton<DDZGuanEggManager>.Instance.fengRenPeiNum, out starValue);
                // Every locked group of type 13 or 14 is added without being compared to
                // upcardvalue.
                if (compareCardType != 13 && (groupType == 13 || groupType == 14))
                {
                    // Example: a type-13 group with starValue 9 gets key 139 and a type-14 group
                    // with starValue 2 gets key 142, so the type-14 group sorts after it. Within
                    // one type, the key follows starValue.
                    EggCardTongHuaShunGroup group = new EggCardTongHuaShunGroup(item, starValue + groupType * 10);//牌值在炸弹前加cardType*10,这样同类型炸弹也好排
                    upperThanLockedThZha.Add(group);
                }
            }

            if (upperThanLockedThZha.Count > 0)
            {
                // Bombs are appended after the same-type groups, so the hint list shows non-bomb
                // answers from locked groups before locked bombs.
                upperThanLockedThZha.Sort((a, b) => a.SortNum - b.SortNum);
                for (int i = 0; i < upperThanLockedThZha.Count; i++)
                {
                    allTips.Add(upperThanLockedThZha[i].CardsServerNumList);
                }
            }
        }
    }
}
