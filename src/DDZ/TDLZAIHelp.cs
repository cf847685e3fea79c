/*
 * Builds play suggestions from the player's hand. InitHandCardsForTip groups the non-wild hand
 * cards by SortedNum into tempExceptWild, and must be called again whenever the hand changes.
 * TipCards clears tipCards and starts a coroutine that fills it according to the type of the cards
 * played before. Only TDLZTWOPAIR2 produces suggestions; the other listed types leave tipCards
 * null and unlisted types give an empty list. Wild cards come separately from
 * TiandilaiziManager.Instance.MyWildCardsList. Every suggestion is a list of server numbers, and
 * duplicates are dropped through AddList2Tips.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Collections;
namespace DDZ
{
   
    public class TDLZAIHelp : MonoSingleton<TDLZAIHelp>
    {
        /// <summary>
        /// Null while a search is pending, or after a listed type that produces nothing. Otherwise
        /// it holds one list of server numbers for each suggestion.
        /// </summary>
        public List<List<int>> tipCards;
        /// <summary>
        /// Maps each SortedNum to the ServerNums of the non-wild hand cards of that rank.
        /// </summary>
        private Dictionary<int, List<int>> tempExceptWild = new Dictionary<int, List<int>>();
        //手牌转化归类 保存在临时类里  tempExceptWild
        public bool initCardForTip;
        public void InitHandCardsForTip(List<CardInfo> handCards)//手牌数量变化时调用
        {
            // Kept false during the rebuild and set true once the grouping is finished.
            initCardForTip = false;
            TimeRecorder.startTime = DateTime.Now;
            tempExceptWild.Clear();
            foreach (CardInfo info in handCards)
            {
                if (!info.IsWildcard)
                {
                    // For cards (SortedNum 3, ServerNum 10), (3, 23) and one wildcard, the result
                    // is {3: [10, 23]} and the wildcard is left out.
                    if (!tempExceptWild.ContainsKey(info.SortedNum))
                    {
                        tempExceptWild[info.SortedNum] = new List<int>();
                        tempExceptWild[info.SortedNum].Add(info.ServerNum);
                    }
                    else
                    {
                        tempExceptWild[info.SortedNum].Add(info.ServerNum);
                    }
                }
            }
            QDebug.LogError("--------->>>> Step1-手牌分类准备 <<<<--------- :" + (DateTime.Now - TimeRecorder.startTime).TotalMilliseconds.ToString());
            initCardForTip = true;
        }
        public void TipCards(List<int> topCards, int outedCardType)
        {
            // The old result is cleared right away, so a reader cannot take it for the answer to
            // this call.
            tipCards = null;
            StartCoroutine(GetTips(topCards, outedCardType));
        }
        private IEnumerator GetTips(List<int> topCards, int outedCardType)
        {
            // Unity resumes after one frame for any yielded value that is not a yield instruction,
            // so this delays the search by one frame whatever the flag holds.
            yield return initCardForTip;
            TimeRecorder.startTime = DateTime.Now;
            switch (outedCardType)
            {
                // Only this type builds suggestions. The empty cases leave tipCards null, and the
                // default case sets it to an empty list.
                case (int)TYPE.TDLZTWOPAIR2:
                    GetTipsAAAA3344(topCards);
                    break;
                case (int)TYPE.TDLZSINGLE:
                    break;
                case (int)TYPE.TDLZPAIR:
                    break;
                case (int)TYPE.TDLZTRIPLE:
                    break;
                case (int)TYPE.TDLZTRIPLEONE:
                    break;
                case (int)TYPE.TDLZTRIPLEPAIR:
                    break;
                case (int)TYPE.TDLZSTRAIGHTS1:
                    break;
                case (int)TYPE.TDLZSTRAIGHTS2:
                    break;
                case (int)TYPE.TDLZSTRAIGHTS3:
                    break;
                case (int)TYPE.TDLZFOURONE:
                    break;
                case (int)TYPE.TDLZBOMB:
                    break;
                case (int)TYPE.TDLZFOURTWOSINGLE:
                    break;
                case (int)TYPE.TDLZFOURTWOPAIR:
                    break;
                case (int)TYPE.TDLZKINGBOMB:
                    break;
                default:
                    tipCards = new List<List<int>>();
                    break;
            }
            // Again waits one frame before the timing log, whatever the value.
            yield return tipCards != null;
            QDebug.LogError("--------->>>> StepEnd-FindIt!! <<<<--------- :" + (DateTime.Now - TimeRecorder.startTime).TotalMilliseconds.ToString());
        }

        private void GetTipsAAAA3344(List<int> topCards)
        {
            // cardTopNum is the rank of the first played card, so the conversion must return at
            // least one card. With companyNumber 2, the base of a four-with-two-pairs suggestion
            // is companyNumber * 2 = 4 cards.
            int cardTopNum = CardCommon.ConvertServerNumList2CardInfoList(topCards)[0].SortedNum, companyNumber = 2;
            List<List<int>> tempTips = new List<List<int>>();
            List<int> tempCompany = new List<int>();
            bool isTestJoker = false;
            bool isTestJoker54 = false;
            foreach (int nums in tempExceptWild.Keys)
            {
                //先看自己手牌有没有炸弹
                if (tempExceptWild[nums].Count == 4)
                {
                    AddList2Tips(tempExceptWild[nums], tempTips);
                }
                if (tempExceptWild[nums].Count == 3 && TiandilaiziManager.Instance.MyWildCardsList.Count >= 1)
                {
                    tempCompany.Clear();
                    foreach (int num in tempExceptWild[nums])
                    {
                        tempCompany.Add(num);
                    }
                    tempCompany.Add(TiandilaiziManager.Instance.MyWildCardsList[0].ServerNum);
                    AddList2Tips(tempCompany, tempTips);
                }
                if (tempExceptWild[nums].Count == 2 && TiandilaiziManager.Instance.MyWildCardsList.Count >= 2)
                {
                    tempCompany.Clear();
                    foreach (int num in tempExceptWild[nums])
                    {
                        tempCompany.Add(num);
                    }
                    tempCompany.Add(TiandilaiziManager.Instance.MyWildCardsList[0].ServerNum);
                    tempCompany.Add(TiandilaiziManager.Instance.MyWildCardsList[1].ServerNum);
                    AddList2Tips(tempCompany, tempTips);
                }
                if (tempExceptWild[nums].Count == 1 && TiandilaiziManager.Instance.MyWildCardsList.Count >= 3)
                {
                    tempCompany.Clear();
                    foreach (int num in tempExceptWild[nums])
                    {
                        tempCompany.Add(num);
                    }
                    tempCompany.Add(TiandilaiziManager.Instance.MyWildCardsList[0].ServerNum);
                    tempCompany.Add(TiandilaiziManager.Instance.MyWildCardsList[1].ServerNum);
                    tempCompany.Add(TiandilaiziManager.Instance.MyWildCardsList[2].ServerNum);
                    AddList2Tips(tempCompany, tempTips);
                }
                // Checked on every pass of the rank loop, but the duplicate check keeps a single
                // all-wild suggestion.
                if (TiandilaiziManager.Instance.MyWildCardsList.Count >= 4)
                {
                    tempCompany.Clear();
                    foreach (CardInfo num in TiandilaiziManager.Instance.MyWildCardsList)
                    {
                        tempCompany.Add(num.ServerNum);
                    }
                    AddList2Tips(tempCompany, tempTips);
                }
                // Groups whose first ServerNum is 52 or 53 set one flag each. Whichever of the two
                // comes second adds [52, 53], so the loop order does not matter and the pair is
                // added once.
                if (tempExceptWild[nums][0] == 52)
                {
                    isTestJoker54 = true;
                    if (isTestJoker)
                    {
                        List<int> tip544 = new List<int>();
                        tip544.Add(52);
                        tip544.Add(53);
                        AddList2Tips(tip544, tempTips);
                    }
                }
                if (tempExceptWild[nums][0] == 53)
                {
                    isTestJoker = true;
                    if (isTestJoker54)
                    {
                        List<int> tip545 = new List<int>();
                        tip545.Add(52);
                        tip545.Add(53);
                        AddList2Tips(tip545, tempTips);
                    }
                }
                // Only natural fours ranking above cardTopNum get two-pair suggestions, and no
                // wild cards are used for them.
                if (tempExceptWild[nums].Count == 4 && nums > cardTopNum)
                {
                    //联合找四带两对
                    List<List<int>> tmplist = new List<List<int>>();//存储有一对的牌！
                    List<List<int>> tmplistC = new List<List<int>>();//存储组合!
                    // Pair candidates come from every other rank: another four gives two pairs, a
                    // three gives its first two cards and a pair gives both cards. Single cards
                    // give nothing.
                    foreach (int junm in tempExceptWild.Keys)
                    {
                        if (junm != nums && tempExceptWild[junm].Count == 4)
                        {
                            tmplist.Add(new List<int>());
                            tmplist[tmplist.Count - 1].Add(tempExceptWild[junm][0]);
                            tmplist[tmplist.Count - 1].Add(tempExceptWild[junm][1]);
                            tmplist.Add(new List<int>());
                            tmplist[tmplist.Count - 1].Add(tempExceptWild[junm][2]);
                            tmplist[tmplist.Count - 1].Add(tempExceptWild[junm][3]);
                        }
                        if (tempExceptWild[junm].Count == 3)
                        {
                            tmplist.Add(new List<int>());
                            tmplist[tmplist.Count - 1].Add(tempExceptWild[junm][0]);
                            tmplist[tmplist.Count - 1].Add(tempExceptWild[junm][1]);
                        }
                        if (tempExceptWild[junm].Count == 2)
                        {
                            tmplist.Add(new List<int>());
                            tmplist[tmplist.Count - 1].Add(tempExceptWild[junm][0]);
                            tmplist[tmplist.Count - 1].Add(tempExceptWild[junm][1]);
                        }
                    }
                    // Combines each unordered pair of candidates exactly once, because only jj >
                    // ii is used. For candidates P0, P1 and P2, this gives P0+P1, P0+P2 and P1+P2.
                    for (int ii = 0; ii < tmplist.Count - 1; ii++)
                    {
                        for (int jj = 1; jj < tmplist.Count; jj++)
                        {
                            List<int> tempComp = new List<int>();
                            if (jj > ii)
                            {
                                tempComp.Clear();
                                tempComp.Add(tmplist[ii][0]);
                                tempComp.Add(tmplist[ii][1]);
                                tempComp.Add(tmplist[jj][0]);
                                tempComp.Add(tmplist[jj][1]);
                                AddList2Tips(tempComp, tmplistC);
                            }
                        }
                    }
                    // The four cards of the current rank form the base of every suggestion built
                    // below.
                    tempCompany.Clear();
                    foreach (int num in tempExceptWild[nums])
                    {
                        tempCompany.Add(num);
                    }
                    foreach (List<int> add in tmplistC)
                    {
                        // After the first combination tempCompany holds 8 cards. RemoveRange(4, 4)
                        // drops the previous two pairs, so each suggestion is the 4 base cards
                        // plus 4 new ones.
                        if (tempCompany.Count > companyNumber * 2)
                        {
                            tempCompany.RemoveRange(companyNumber * 2, companyNumber * 2);
                        }
                        foreach (var nu in add)
                        {
                            tempCompany.Add(nu);
                        }
                        // AddList2Tips stores a copy, so clearing and reusing tempCompany later
                        // does not change the suggestions already stored.
                        tempTips = AddList2Tips(tempCompany, tempTips);
                    }
                }
            }
            // Assigned only after the whole search, so a reader never sees a partly built list.
            tipCards = tempTips;
        }
        /// <summary>
        /// Scans the stored lists in order and returns without change if an equal list exists;
        /// otherwise it appends a copy. It returns the same list it was given.
        /// </summary>
        private List<List<int>> AddList2Tips(List<int> addTip, List<List<int>> addInTips)//已有相同牌组时不重复添加
        {
            for (int i = 0; i < addInTips.Count; i++)
            {
                if (CompareListEqual(addTip, addInTips[i]))
                    return addInTips;
            }
            addInTips.Add(new List<int>());
            foreach (int num in addTip)
            {
                addInTips[addInTips.Count - 1].Add(num);
            }
            return addInTips;
        }
        /// <summary>
        /// Lists are equal only when they have the same length and the same value at each position,
        /// so [1, 2] and [2, 1] count as different.
        /// </summary>
        protected bool CompareListEqual(List<int> arrayA, List<int> arrayB)//比较两个int列表的内容是否相同
        {
            bool result = true;
            int index = 0;
            if (arrayA.Count != arrayB.Count)
                return false;
            while (result && index < arrayA.Count)
            {
                if (arrayA[index] != arrayB[index])
                {
                    result = false;
                }
                index++;
            }
            return result;
        }
    }
}
