/*
 * Splits a hand of server card numbers into playable groups. In this code 0–51 are suited cards in
 * four blocks of 13 and 52 and above are jokers. Lipai copies the hand into static state and
 * extracts groups in stages: straight flushes first, then bombs of more than four cards and four
 * jokers, then the remaining cards by a priority that depends on how many single, pair and triple
 * ranks are left. Each group goes through PushInLiPaiResult, which appends it to the shared result
 * and removes its cards from allRemain. RefreshRemain then rebuilds the suit lists, the wild card
 * list and the rank dictionary from allRemain, and in stage 3 it calls back into OtherCardHandler,
 * so grouping repeats until no finder succeeds. ZhadanNumHandle and SortCardGroup are standalone
 * helpers that do not touch this state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
namespace DDZ
{
    /// <summary>
    /// Every member is static, so one set of working lists is shared by all callers and reset at
    /// the start of each Lipai call.
    /// </summary>
    public class DDZGuanEggCardLiPaiHelper
    {
        private static int before_zhadanNum=0;
        private static int before_danpaiNum=0;
        /// <summary>
        /// Groups by rank key n%13+1 and skips jokers (52 and above), so 0, 13, 26 and 39 all land
        /// in key 1. zhadanNum counts keys holding four or more cards and danpaiNum counts keys
        /// holding exactly one; pairs and triples count toward neither. Example: {0,13,26,39,5}
        /// gives key 1 four cards and key 6 one card, so zhadanNum is 1 and danpaiNum is 1. An
        /// empty list yields 0 and 0.
        /// </summary>
        public static void ZhadanNumHandle(List<int> allcards,out int danpaiNum,out int zhadanNum)
        {
            //计算其中包含的炸弹数量
            Dictionary<int, List<int>> tempCardDict = new Dictionary<int, List<int>>();
            Dictionary<int, int> cardsCountDict = new Dictionary<int, int>();
            List<int> keyHandler = new List<int>();
            int ServerCardNum=0;
            int sortedNum=0;
            int wangNum=0;
            int allNum=0;
            foreach (var itemceshinum in allcards)
            {
                if(itemceshinum>=52)
                {
                    wangNum++;
                    continue;
                }
                ServerCardNum = itemceshinum;
                sortedNum = ((ServerCardNum % 13)+1);
                if (!tempCardDict.ContainsKey(sortedNum))
                {
                    tempCardDict.Add(sortedNum, new List<int>());
                    cardsCountDict.Add(sortedNum, 0);
                    keyHandler.Add(sortedNum);
                }
                tempCardDict[sortedNum].Add(ServerCardNum);
                cardsCountDict[sortedNum]+=1;
            }
            keyHandler.Sort();
            List<int> zhadanKeylist = new List<int>();
            foreach (var itemcardsCountDict in cardsCountDict)
            {
                if (itemcardsCountDict.Value >= 4)
                {
                    zhadanKeylist.Add(itemcardsCountDict.Key);
                    continue;
                }
                else if (itemcardsCountDict.Value == 1)
                {
                    allNum++;
                }
            }
            danpaiNum = allNum;
            zhadanNum = zhadanKeylist.Count;
        }


        //重新处理牌位置
        public static List<List<EggCardInfo>> SortCardGroup(List<EggCardInfo> allcards,int fengRenPeiNum)
        {
            // Buckets cards by rank. 53 goes to key 16 and 52 to key 15. Any other number goes to
            // n%13, with 0 mapped to 13, so 0, 13, 26 and 39 all share key 13. Each bucket holds
            // the caller's own EggCardInfo objects.
            Dictionary<int,List<EggCardInfo>> allCardDict01=new Dictionary<int, List<EggCardInfo>>();


            foreach (var item in allcards)
            {
                int serverNum=item.ServerNum;
                if (serverNum==53)
                {
                    if (!allCardDict01.ContainsKey(16))
                    {
                        allCardDict01[16]=new List<EggCardInfo>();
                    }
                    allCardDict01[16].Add(item);
                }
                else if (serverNum == 52)
                {
                    if (!allCardDict01.ContainsKey(15))
                    {
                        allCardDict01[15] = new List<EggCardInfo>();
                    }
                    allCardDict01[15].Add( item);
                }
                else
                {
                    int num=serverNum%13==0?13:serverNum%13;
                    if (!allCardDict01.ContainsKey(num))
                    {
                        allCardDict01[num] = new List<EggCardInfo>();
                    }
                    allCardDict01[num].Add(item);
                }
            }

            List<List<EggCardInfo>> lipaiFinalResultcommon = new List<List<EggCardInfo>>();
            // The buckets come back in dictionary enumeration order, not sorted by key. An empty
            // input gives an empty list.
            foreach (var item in allCardDict01.Values)
            {
                lipaiFinalResultcommon.Add(item);
            }
            return lipaiFinalResultcommon;
        }


        /// <summary>
        /// This single list instance is what Lipai returns. It is cleared at the start of the next
        /// Lipai call, so any caller that keeps the returned reference sees it emptied.
        /// </summary>
        private static List<List<int>> guanEggLiPaiResult=new List<List<int>>();
        /// <summary>
        /// These hold the distinct server numbers of one suit, sorted after each refresh.
        /// GetTonghua reads only the count and lowest value to pick where the straight-flush search
        /// starts.
        /// </summary>
        private static List<int> cardListHong=new List<int>(13);
        private static List<int> cardListHei=new List<int>(13);
        private static List<int> cardListMei=new List<int>(13);
        private static List<int> cardListFang=new List<int>( 13 );
        /// <summary>
        /// Holds the wild cards still unused. RefreshRemain rebuilds it from allRemain. Finders
        /// also remove items from it while they run, so a wild card already placed in a group is
        /// not used twice before the next refresh.
        /// </summary>
        private static List<int> listFeng = new List<int>(2);
        public static List<int> listWang = new List<int>(4);//大小王
        /// <summary>
        /// Holds every remaining card of the suit, duplicates included. This is the list
        /// FindTonghua scans and builds groups from.
        /// </summary>
        private static List<int> listHong = new List<int>(26);//红桃
        private static List<int> listHei = new List<int>(26);//黑桃
        private static List<int> listMei = new List<int>(26);//梅花
        private static List<int> listFang = new List<int>(26);//方块
        private static List<int> listHongRemain = new List<int>();
        private static List<int> listHeiRemain = new List<int>();
        private static List<int> listMeiRemain = new List<int>();
        private static List<int> listFangRemain = new List<int>();
        /// <summary>
        /// Holds the server numbers not yet placed in any group. Every other working list is
        /// derived from it.
        /// </summary>
        private static List<int> allRemain = new List<int>();
        /// <summary>
        /// Maps each sort number from EggCardInfo.GetSortedNumByServerNum to its remaining server
        /// numbers. Wild cards are left out; jokers are kept.
        /// </summary>
        private static Dictionary<int, List<int>> cardsDict = new Dictionary<int, List<int>>();
        private static int fengrenpei=0;

        /// <summary>
        /// RefreshRemain checks for state 3 to decide whether to keep grouping after each refresh.
        /// </summary>
        private static int curState=0;//0没开始 1匹配同花顺 2精炸和四王 3匹配其他 4结束
        public static List<List<int>> Lipai(List<EggCardInfo> allcards,int fengRenPeiNum)
        {
            // Each call resets all shared state before it starts, so groups from an earlier hand
            // never carry over.
            curState = 0;
            allRemain.Clear();
            guanEggLiPaiResult.Clear();
            foreach (var item in allcards)
            {
                allRemain.Add(item.ServerNum);
            }
            fengrenpei = fengRenPeiNum;
            // Besides building the lists, this first refresh already runs FindSixingZha. Any rank
            // with exactly four cards is therefore taken out before straight flushes are searched.
            RefreshRemain();


            #region 先处理同花顺

            curState = 1;
            // Pass i allows at most i wild cards per straight flush, so flushes needing no wild
            // card are taken first. The bound is re-read each pass, and listFeng shrinks as wild
            // cards are used, so later passes can stop early.
            for (int i = 0; i <= listFeng.Count; i++)
            {
                // Each minNum is one above its suit's first server number (39, 26, 13, 0), so a
                // search never starts at suit index 0. That card only appears as the top card of a
                // window starting at index 9.
                GetTonghua(1, cardListHei, 40, i,cardListHei.Count);
                GetTonghua(2, cardListHong, 27, i, cardListHong.Count);
                GetTonghua(3, cardListMei, 14, i, cardListMei.Count);
                GetTonghua(4, cardListFang, 1, i, cardListFang.Count);
            }

            #endregion

            #region 找精炸

            curState = 2;
            // Stage 2 runs after straight flushes, so bombs are built only from cards that no
            // straight flush used.
            FindMoreZha();

            #endregion

            #region 其余牌的处理

            curState = 3;
            // After this call, grouping continues through the RefreshRemain/OtherCardHandler
            // recursion until no finder succeeds. Some cards may stay ungrouped, and they are not
            // included in the result.
            OtherCardHandler();

            #endregion


            curState= 4;
            return guanEggLiPaiResult;
        }

        #region 分炸弹
        /// <summary>
        /// Pass needRefresh=false when calling from inside a foreach over cardsDict or listWang.
        /// RefreshRemain clears those collections, and changing them mid-enumeration throws
        /// InvalidOperationException. The caller must then refresh once after the loop ends.
        /// </summary>
        static void PushInLiPaiResult(List<int> result,bool needRefresh=true)
        {
            guanEggLiPaiResult.Add(result);
            for (int i = 0; i < result.Count; i++)
            {
                // List.Remove drops only the first match, so with duplicate server numbers each
                // entry in result removes exactly one copy from allRemain.
                if (allRemain.Contains(result[i]))
                {
                    allRemain.Remove(result[i]);
                }
            }
            if (needRefresh)
            {
                RefreshRemain();
            }
        }

        /// <summary>
        /// 拆出四星炸
        /// </summary>
        private static void FindSixingZha()
        {
            // Each rank with exactly four cards becomes a bomb. The dictionary's own list is
            // pushed as the group. That is safe because RefreshRemain clears the dictionary but
            // allocates new lists instead of emptying the old ones.
            int foundCount = 0;
            foreach (var item in cardsDict)
            {
                if (item.Value.Count == 4)
                {
                    PushInLiPaiResult(item.Value, false);
                    foundCount++;
                }
            }

            if (foundCount > 0)
            {
                RefreshRemain();
            }
        }

        /// <summary>
        /// Takes every rank with more than four cards, then all four jokers together when exactly
        /// four remain. Exact-four ranks are handled earlier, by FindSixingZha on every refresh.
        /// </summary>
        private static void FindMoreZha()
        {
            int foundCount = 0;
            foreach (var item in cardsDict)
            {
                if (item.Value.Count>4)
                {
                    PushInLiPaiResult(item.Value, false);
                    foundCount++;
                }
            }

            if (listWang.Count == 4)
            {
                // 新建一个 List 属性 RemoveCards，用于存储需要移除的牌
                List<int> RemoveCards = new List<int>();
                foreach (var item in listWang)
                {
                    RemoveCards.Add(item);
                }
                // 将四王加入炸弹结果
                PushInLiPaiResult(RemoveCards, true);
            }
            
            if (foundCount > 0)
            {
                RefreshRemain();
            }
        }

        #endregion
        private static void RefreshRemain()
        {
            // Finds the wild card's position within a suit. Example: fengrenpei 15 gives 2, so the
            // wild card is server number 28, position 2 of the 26–38 block. Only cards in that
            // block count as wild.
            int sortOfFang = fengrenpei % 13;

            //清空上次牌库
            listWang.Clear();
            listFeng.Clear();
            cardListHei.Clear();
            listHei.Clear();
            cardListHong.Clear();
            listHong.Clear();
            cardListMei.Clear();
            listMei.Clear();
            cardListFang.Clear();
            listFang.Clear();
            foreach (var card in allRemain)
            {
                if (card >= 52)
                {
                    listWang.Add(card);
                }
                else if (card % 13==sortOfFang && card/13==2)
                {
                    listFeng.Add(card);
                }
                else
                {
                    // Each 13-wide block is one suit list: 0–12 fang, 13–25 mei, 26–38 hong and
                    // 39–51 hei. Jokers never reach here because the first branch takes them.
                    if (card < 13)
                    {
                        if (!cardListFang.Contains(card))
                        {
                            cardListFang.Add(card);
                        }
                        listFang.Add(card);
                    }

                    if (card >= 13 && card < 26)
                    {
                        if (!cardListMei.Contains(card))
                        {
                            cardListMei.Add(card);
                        }
                        listMei.Add(card);
                    }


                    if (card >= 26 && card < 39)
                    {
                        if (!cardListHong.Contains(card))
                        {
                            cardListHong.Add(card);
                        }
                        listHong.Add(card);
                    }

                    if (card >= 39)
                    {
                        if (!cardListHei.Contains(card))
                        {
                            cardListHei.Add(card);
                        }
                        listHei.Add(card);
                    }
                }
            }
            cardListHei.Sort();
            cardListHong.Sort();
            cardListMei.Sort();
            cardListFang.Sort();

            cardsDict.Clear();

            int sortednum = 0;
            int allnum = 0;
            for (int i = 0; i < allRemain.Count; i++)
            {
                allnum = allRemain[i];
                sortednum = EggCardInfo.GetSortedNumByServerNum(allnum, fengrenpei);
                // This is the same wild-card test as above. Wild cards stay out of cardsDict, so
                // rank counts reflect only real cards, and the finders add wild cards explicitly
                // from listFeng.
                if (allnum % 13 != sortOfFang || allnum/13!=2)
                {
                    if (!cardsDict.ContainsKey(sortednum))
                    {
                        cardsDict.Add(sortednum,new List<int>());
                    }
                    cardsDict[sortednum].Add(allnum);
                }
            }

            // Because this runs on every refresh, any rank that drops to exactly four cards is
            // taken as a bomb at once, in every stage.
            FindSixingZha();

            // In stage 3 each successful find calls RefreshRemain, which calls back here. The
            // recursion goes one level deeper per group found and ends when OtherCardHandler finds
            // nothing.
            if (curState == 3)
            {
                OtherCardHandler();
            }
        }
        /// <summary>
        /// 根据剩余牌中单张、对子、三张的数量选择组牌方式，找到一组后刷新剩余牌继续处理
        /// </summary>
        private static void OtherCardHandler()
        {
            //1.各种牌型的数量
            int danzhanum = 0;
            // Counts ranks, not cards: a rank with 2 cards adds one to duizinum. Ranks with 4 or
            // more cards are already gone by now.
            int duizinum = 0;
            int threezhanum = 0;
            foreach (var item in cardsDict)
            {
                if (item.Value.Count == 1)
                {
                    danzhanum++;
                }

                if (item.Value.Count == 2)
                {
                    duizinum++;
                }

                if (item.Value.Count == 3)
                {
                    threezhanum++;
                }
            }
            // When single ranks are at least as many as pair and triple ranks, a straight is tried
            // first. Ties can make more than one of these branches apply, in which case they are
            // tried in order.
            if (danzhanum-duizinum>=0 && danzhanum-threezhanum>=0 && FindShunzi()>0)
            {
                RefreshRemain();
                return;
            }

            // When pairs dominate, a pair plus two wild cards is tried before consecutive pairs,
            // so wild cards go into bombs first.
            if (duizinum-danzhanum>=0 && duizinum-threezhanum>=0)
            {
                if (FindSixingZhaUseFeng_duizi() > 0)
                {
                    RefreshRemain();
                    return;
                }

                if (FindLianDui()>0)
                {
                    RefreshRemain();
                    return;
                }
            }

            // When triples dominate, a triple plus one wild card is tried if any wild card is
            // left. Otherwise the order is a steel plate, then three-with-two.
            if (threezhanum-duizinum>=0&& threezhanum-danzhanum>=0)
            {
                if (listFeng.Count>0)
                {
                    if (FindSixingZhaUseFeng() > 0)
                    {
                        RefreshRemain();
                        return;
                    }
                }
                else
                {
                    if (FindGangBan() > 0)
                    {
                        RefreshRemain();
                        return;
                    }
                    
                    if (FindSanDai2()>0)
                    {
                        RefreshRemain();
                        return;
                    }
                }
            }

            //通用优先级:四星炸带风人配
            if (FindSixingZhaUseFeng() > 0)
            {
                RefreshRemain();
                return;
            }


            //通用优先级:木板
            if (FindGangBan() > 0)
            {
                RefreshRemain();
                return;
            }

            //通用优先级:三带二
            if (FindSanDai2() > 0)
            {
                RefreshRemain();
                return;
            }

            //通用优先级:连对
            if (FindLianDui()>0)
            {
                RefreshRemain();
                return;
            }
            //通用优先级:顺子
            if (FindShunzi() > 0)
            {
                RefreshRemain();
                return;
            }
        }

        /// <summary>
        /// Picks the triple with the highest sort number and adds the first unused wild card to
        /// make a four-card bomb. Without a wild card, nothing is pushed and the result is 0.
        /// </summary>
        private static int FindSixingZhaUseFeng()
        {
            int foundCount = 0;
            int primative3key = 0;
            foreach (var item in cardsDict)
            {
                if (item.Value.Count == 3)
                {
                    if (primative3key == 0)
                    {
                        primative3key = item.Key;
                    }
                    if(item.Key> primative3key)
                    {
                        primative3key = item.Key;
                    }
                }
            }
            if (primative3key > 0)
            {
                List<int> primative3And1 = new List<int>();
                primative3And1.Add(cardsDict[primative3key][0]);
                primative3And1.Add(cardsDict[primative3key][1]);
                primative3And1.Add(cardsDict[primative3key][2]);
                if (listFeng.Count>0)
                {
                    primative3And1.Add(listFeng[0]);
                    // The wild card comes off listFeng now so it cannot be used again before the
                    // next refresh. The refresh then drops it from allRemain for good.
                    listFeng.Remove(listFeng[0]);
                }

                if (primative3And1.Count == 4)
                {
                    PushInLiPaiResult(primative3And1, false);
                    foundCount++;
                }
            }
            return foundCount;
        }
        
        /// <summary>
        /// Picks the pair with the highest sort number and needs at least two wild cards to make a
        /// four-card bomb. It always uses the first two wild cards.
        /// </summary>
        private static int FindSixingZhaUseFeng_duizi()
        {
            int foundCount = 0;
            int primative3key = 0;
            foreach (var item in cardsDict)
            {
                if (item.Value.Count == 2)
                {
                    if (primative3key == 0)
                    {
                        primative3key = item.Key;
                    }
                    if(item.Key> primative3key)
                    {
                        primative3key = item.Key;
                    }
                }
            }
            if (primative3key > 0)
            {
                if (listFeng.Count>1)
                {
                    List<int> primative3And1 = new List<int>();
                    primative3And1.Add(cardsDict[primative3key][0]);
                    primative3And1.Add(cardsDict[primative3key][1]);
                    primative3And1.Add(listFeng[0]);
                    primative3And1.Add(listFeng[1]);
                    // The wild card values were copied into the group first, so clearing listFeng
                    // does not empty it.
                    listFeng.Clear();
                    PushInLiPaiResult(primative3And1, false);
                    foundCount++;
                }
            }
            return foundCount;
        }

        /// <summary>
        /// 找相邻的两个三张组成木板（111222）
        /// </summary>
        private static int FindGangBan()
        {
            // Looks for two triples with adjacent sort numbers. The triple being examined must
            // have a sort number from 1 to 9, and its lower neighbour is checked before its upper
            // one. Example: if 5 comes up first with triples at 4 and 5, it pairs 5 with 4.
            int foundCount = 0;
            foreach (var item in cardsDict)
            {
                if (item.Value.Count==3)//是三张
                {
                    if (item.Key<10 && item.Key>=1)
                    {
                        List<int> tuple = new List<int>();
                        if (cardsDict.ContainsKey(item.Key-1) && cardsDict[item.Key-1].Count==3)
                        {
                            tuple.Add(item.Value[0]);
                            tuple.Add(item.Value[1]);
                            tuple.Add(item.Value[2]);
                            tuple.Add(cardsDict[item.Key-1][0]);
                            tuple.Add(cardsDict[item.Key-1][1]);
                            tuple.Add(cardsDict[item.Key-1][2]);
                        }
                        
                        if (tuple.Count > 0)
                        {
                            PushInLiPaiResult(tuple, false);
                            foundCount++;
                            // Stops after one group. The refresh that follows recounts the ranks
                            // before anything else is chosen.
                            break;
                            
                        }
                        
                        if (cardsDict.ContainsKey(item.Key+1) && cardsDict[item.Key+1].Count==3)
                        {
                            tuple.Add(item.Value[0]);
                            tuple.Add(item.Value[1]);
                            tuple.Add(item.Value[2]);
                            tuple.Add(cardsDict[item.Key+1][0]);
                            tuple.Add(cardsDict[item.Key+1][1]);
                            tuple.Add(cardsDict[item.Key+1][2]);
                        }
                        
                        if (tuple.Count > 0)
                        {
                            PushInLiPaiResult(tuple, false);
                            foundCount++;
                            break;
                            
                        }
                    }
                }
            }

            return foundCount;
        }

        
        /// <summary>
        /// 取第一组顺子
        /// </summary>
        private static int FindShunzi()
        {
            // Takes only the first group from DDZGuanEggCardHelper.GetPureShunziGroups, so this
            // returns 0 or 1.
            int foundCount = 0;
            //普通顺子组合
            List<EggCardTongHuaShunGroup> tonghuashunResult = DDZGuanEggCardHelper.GetPureShunziGroups(allRemain,fengrenpei);
            if (tonghuashunResult.Count == 0)
            {
                return foundCount;
            }
            foreach (var item in tonghuashunResult)
            {
                PushInLiPaiResult(item.CardsServerNumList, false);
                foundCount++;
                break;
            }
            return foundCount;
        }

        /// <summary>
        /// 取第一组连对
        /// </summary>
        private static int FindLianDui()
        {
            // Takes only the first group that GetMubanGroups reports, in its loop order from start
            // value 2 upward.
            int foundCount = 0;
            //连对组合
            List<EggCardTongHuaShunGroup> lianduiResult = GetMubanGroups(allRemain, fengrenpei);
            if (lianduiResult.Count == 0)
            {
                return foundCount;
            }
            foreach (var item in lianduiResult)
            {
                PushInLiPaiResult(item.CardsServerNumList, false);
                foundCount++;
                break;
            }
            return foundCount;
        }

        /// <summary>
        /// 优先级3.4，三带二
        /// </summary>
        private static int FindSanDai2()
        {
            // Picks the lowest triple and the lowest pair, both with sort numbers from 1 to 9, and
            // pushes them as one five-card group. It needs both, and uses no wild cards.
            int foundCount = 0;
            int primative3key = 0;
            int primative2key = 0;
            foreach (var item in cardsDict)
            {
                if (item.Value.Count==3)//是三张
                {
                    if (item.Key<10 && item.Key>=1)
                    {
                        if (primative3key==0)
                        {
                            primative3key=item.Key;
                        }
                        if(primative3key>=item.Key)
                        {
                            primative3key=item.Key;
                        }
                    }
                }
            }
            foreach (var item in cardsDict)
            {
                if (item.Value.Count==2)//是2张
                {
                    if (item.Key<10 && item.Key>=1)
                    {
                        if (primative2key==0)
                        {
                            primative2key=item.Key;
                        }
                        if(primative2key>=item.Key)
                        {
                            primative2key=item.Key;
                        }
                    }
                }
            }
            if (primative2key>0 && primative3key>0)
            {
                List<int> primative3And2 = new List<int>();
                primative3And2.Add(cardsDict[primative3key][0]);
                primative3And2.Add(cardsDict[primative3key][1]);
                primative3And2.Add(cardsDict[primative3key][2]);
                primative3And2.Add(cardsDict[primative2key][0]);
                primative3And2.Add(cardsDict[primative2key][1]);
                PushInLiPaiResult(primative3And2, false);
                foundCount++;
            }
            return foundCount;
        }
        
        #region 同花顺
        //获取同花顺
        private static void GetTonghua(int cardListType,List<int> cardNumList, int minNum,int fengrenpeiNum,int cardNumCount)
        {
            // fengrenpeiNum is the pass number from Lipai, i.e. the largest number of wild cards
            // this search may use.
            if(cardNumList.Count==0)
            {
                return;
            }

            //同花顺过滤
            if (cardNumCount + fengrenpeiNum < 5)
            {
                return;
            }

            cardNumList.Sort();

            // Starts at the lowest card of the suit, but never below minNum.
            int startNum = Mathf.Max(cardNumList[0], minNum);
      
            FindTonghua(cardListType, startNum,fengrenpeiNum);
        }

        /// <summary>
        /// Codes 1–4 map to hei, hong, mei and fang. Any other code gets a new empty list, so
        /// FindTonghua returns at once.
        /// </summary>
        private static List<int> GetCardListByType(int cardListType)
        {
            if(cardListType==1)
            {
                return listHei;
            }
            if(cardListType==2)
            {
                return listHong;
            }
            if(cardListType==3)
            {
                return listMei;
            }
            if (cardListType == 4)
            {
                return listFang;
            }
            return new List<int>();
        }

        //根据minNum查找通花顺
        private static void FindTonghua(int cardListType,int startNum, int  useFengrenpeiNum)
        {
            // Scans the full suit list, not the distinct one. Each window of five is centred on
            // one of its cards, raised to at least startNum.
            List<int> cardNumList = GetCardListByType(cardListType);
            if (cardNumList.Count == 0)
            {
                return;
            }
            cardNumList.Sort();

            int cur = 0;
            int useFengrenpeiCount = 0;
            
            for (int i = 0; i < cardNumList.Count; i++)
            {
                // This is recomputed each iteration because filling a straight flush with wild
                // cards shrinks listFeng.
                useFengrenpeiCount = Mathf.Min(listFeng.Count, useFengrenpeiNum);

                //花色排除
                if (cardNumList.Count + useFengrenpeiCount < 5)
                {
                    break;
                }
               
                cur = 0;
                int num = Mathf.Max(cardNumList[i], startNum);
                int temp = num;
                // Clamps the window start to suit position 9 at most: 48 for hei, 35 hong, 22 mei,
                // 9 fang. A window therefore never runs into the next suit's block.
                if(num>48)
                {
                    num = 48;
                }
       
                if (num >= 13 * 2+9 && num < 13 * 3)
                {
                    num = 13 * 2+9;//调整红桃
                }

                if (num >= 13  + 9 && num<13 * 2)
                {
                    num = 13  + 9;//调整梅花
                }
                
                if (num >=  9 && num <13)
                {
                    num = 9;//调整方块
                }

                
                //第1个数
                if (cardNumList.Contains(num))
                {
                    cur++;
                }
                //第2个数
                if (cardNumList.Contains(num + 1))
                {
                    cur++;
                }
                //第3个数
                if (cardNumList.Contains(num + 2))
                {
                    cur++;
                }
                //第4个数
                if (cardNumList.Contains(num + 3))
                {
                    cur++;
                }
                //第5个数
                if (num % 13 == 9)
                {
                    if(cardNumList.Contains(num - 9))//第5张取同花色首张
                    {
                        cur++;
                    }
                }
                else
                {
                    if (cardNumList.Contains(num + 4))
                    {
                        cur++; 
                    }
                }


                //加上风人配能凑够5张
                if (cur + useFengrenpeiCount >= 5)
                {
                    List<int> tonghuashun = new List<int>();
                    for (int j = 0; j < cardNumList.Count; j++)
                    {
                        // The first card is matched at num, the possibly clamped window start, and
                        // wild cards fill any gap.
                        if(cardNumList[j] == num || cardNumList[j] == num + 1 || cardNumList[j] == num + 2 || cardNumList[j] == num + 3)
                        {
                            if(!tonghuashun.Contains(cardNumList[j]))
                            {
                                tonghuashun.Add(cardNumList[j]);
                            }
                        }
                        else
                        {
                            if (num%13==9)
                            {
                                
                                if(cardNumList[j] == num - 9)
                                {
                                    if(!tonghuashun.Contains(cardNumList[j]))
                                    {
                                        tonghuashun.Add(cardNumList[j]);
                                    }
                                }
                            }
                            else
                            {
                                if (cardNumList[j] == num + 4)
                                {
                                    if (!tonghuashun.Contains(cardNumList[j]))
                                    {
                                        tonghuashun.Add(cardNumList[j]);
                                    }
                                }
                            }
                        }
                    }
                    

                    // Only enough wild cards to reach five are added, taken from the front of
                    // listFeng.
                    if (tonghuashun.Count < 5 && useFengrenpeiCount > 0)
                    {
                        int count = tonghuashun.Count;
                        for (int indexfengrenpeijiesuo = 0; indexfengrenpeijiesuo < 5 - count; indexfengrenpeijiesuo++)
                        {
                            tonghuashun.Add(listFeng[0]);
                            listFeng.Remove(listFeng[0]);
                        }
                    }

                    if (tonghuashun.Count == 5)
                    {
                        PushInLiPaiResult(tonghuashun, true);
                        // PushInLiPaiResult refreshes the suit lists in place, so cardNumList now
                        // holds only the unused cards. The index is reset so the scan starts over
                        // near the front.
                        i = 0;
                    }
                }
            }
        }
        #endregion

        #region 小木板
        /// <summary>
        /// 获取小木板
        /// </summary>
        /// <param name="allcards"></param>
        /// <param name="fengRenPeiNum"></param>
        /// <returns></returns>
        private static List<EggCardTongHuaShunGroup> GetMubanGroups(List<int> allcards, int fengRenPeiNum)
        {
            // Builds six-card groups of three consecutive pairs. A missing card is filled with a
            // wild card, and a missing pair can be two wild cards.
            List<EggCardTongHuaShunGroup> groupList = new List<EggCardTongHuaShunGroup>();
            if (allcards == null || allcards.Count < 6)
            {
                return groupList;
            }
            
            //归纳信息
            Dictionary<int, List<int>> cardsDict = null;
            Dictionary<int, int> sortNumRepeateDict = null;
            List<int> sortedList = null;
            DDZGuanEggCardHelperVersion2.GetCardsInfo(allcards, fengRenPeiNum, out cardsDict, out sortNumRepeateDict,
                out sortedList);
            if (sortedList.Count < 2)
            {
                return groupList;
            }

            //风人配数量
            int fengRenPeiCount =listFeng.Count;
            
            //取纯精牌数据
            List<int> pureJiPaiList = GetPureJiPaiList(allcards, fengRenPeiNum);
            
            //找2个一组的木板 
            for (int startSortValue = 2; startSortValue <= 9; startSortValue++)
            {
                // Each start value begins with the full wild-card budget. Wild cards used by one
                // candidate therefore do not reduce the next, and groups in the returned list may
                // share cards.
                int lastFengRenPeiCount = fengRenPeiCount;
                List<int> foundCards = new List<int>();
                // For start 2, the pair at 13 must be found first. Otherwise no further pairs are
                // tried for this start.
                if (startSortValue == 2)
                {
                    if (CanFind2NeedSortCard(cardsDict, fengRenPeiNum, pureJiPaiList, 13,foundCards,
                            ref lastFengRenPeiCount))
                    {
                        for (int i = 0; i < 2; i++)
                        {
                            if (!CanFind2NeedSortCard(cardsDict, fengRenPeiNum, pureJiPaiList, startSortValue - i,
                                    foundCards, ref lastFengRenPeiCount))
                            {
                                break;
                            }
                        }
                    }
                }
                else
                {
                    for (int i = 0; i < 3; i++)
                    {
                        if (!CanFind2NeedSortCard(cardsDict, fengRenPeiNum, pureJiPaiList, startSortValue - i, foundCards,
                                ref lastFengRenPeiCount))
                        {
                            break;
                        }
                    }
                }

                // A chain that stopped early has fewer than six cards and is dropped.
                if (foundCards.Count == 6)
                {
                    groupList.Add(new EggCardTongHuaShunGroup( foundCards, startSortValue));
                }
            }

            return groupList;
        }

        /// <summary>
        /// Keeps the cards EggCardInfo.GetIsPureJiPaiByServerNum accepts, in input order. Null or
        /// empty input gives an empty list.
        /// </summary>
        private static List<int> GetPureJiPaiList(List<int> cards,int fengRenPeiNum)
        {
            List<int> retList = new List<int>();
            if (cards != null && cards.Count > 0)
            {
                int count = cards.Count;
                for (int i = 0; i < count; i++)
                {
                    if (EggCardInfo.GetIsPureJiPaiByServerNum(cards[i], fengRenPeiNum))
                    {
                        retList.Add(cards[i]);
                    }
                }
            }
            return retList;
        }
        /// <summary>
        /// Adds two cards for needSortValue to resultCards and returns true, or adds nothing and
        /// returns false. Options are tried in order: the rank's own cards, then the pure cards
        /// when the rank matches the wild card's original sort number, then two wild cards.
        /// fengRenPeiCount is the caller's remaining wild-card budget and is reduced here. listFeng
        /// itself is not changed.
        /// </summary>
        private static bool CanFind2NeedSortCard( Dictionary<int, List<int>> cardsDict,int fengRenPeiNum,List<int> pureJiPaiList,int needSortValue,List<int> resultCards,ref int fengRenPeiCount)
        {
            bool result = false;
            if (cardsDict == null)
            {
                return result;
            }

            //精牌的排序值
            int fengrenpeiSortValue = EggCardInfo.GetFengRenPeiOriginalSortNum(fengRenPeiNum);
            int pureCount = pureJiPaiList.Count;
            if (cardsDict.ContainsKey(needSortValue))
            {
                // A single card needs one wild card. If none is left, the pure-card and
                // double-wild fallbacks below are still tried.
                if (cardsDict[needSortValue].Count == 1)
                {
                    if (fengRenPeiCount > 0)
                    {
                        resultCards.Add(cardsDict[needSortValue][0]);
                        // The wild card is taken from listFeng in order of use.
                        resultCards.Add(listFeng[listFeng.Count - fengRenPeiCount]);
                        result = true;
                        fengRenPeiCount = fengRenPeiCount - 1;
                    }
                }
                else
                {
                    //>=2
                    resultCards.Add(cardsDict[needSortValue][0]);
                    resultCards.Add(cardsDict[needSortValue][1]);
                    result = true;
                }
            }

            if (!result)
            {
                // The wild card's own rank has no entry of its own, so the pure cards stand in for
                // it here.
                if (fengrenpeiSortValue == needSortValue)
                {
                    if (pureCount > 0)
                    {
                        if (pureCount == 1)
                        {
                            if (fengRenPeiCount > 0)
                            {
                                resultCards.Add(pureJiPaiList[0]);
                                resultCards.Add(listFeng[listFeng.Count - fengRenPeiCount]);
                                result = true;
                                fengRenPeiCount = fengRenPeiCount - 1;
                            }
                        }
                        else
                        {
                            //>=2
                            resultCards.Add(pureJiPaiList[0]);
                            resultCards.Add(pureJiPaiList[1]);
                            result = true;
                        }
                    }
                }
            }

            if (!result)
            {
                // Example: with listFeng holding 3 cards and a budget of 2, this takes indexes 1
                // and 2, the two wild cards not yet used.
                if (fengRenPeiCount>1)
                {
                    resultCards.Add(listFeng[listFeng.Count - fengRenPeiCount]);
                    resultCards.Add(listFeng[listFeng.Count - fengRenPeiCount + 1]);
                    result = true;
                    fengRenPeiCount = fengRenPeiCount - 2;
                }
            }
            return result;
        }
        
        #endregion
    }
}
