/*
 * Shared helpers for the card-group finders. They convert between levels and sorted values through
 * CardCommon, check the played group and jokers, copy card and stack lists, and collect candidate
 * groups. Finders copy wildcards with CopyCardInfoList before converting them, because wildcards
 * are changed in place, and CheckDoubles also removes the wildcards it uses from the list it is
 * given. AddGroup2List is the common gate for results and refuses any group whose level matches
 * one already collected.
 */
using System;
using System.Collections.Generic;


namespace DDZ
{
    public class CardGroup_Base
    {
        /// <summary>
        /// Ordinary single cards have sorted values from SINGLE_SORTED_NUM_MIN to
        /// SINGLE_SORTED_NUM_MAX, and CheckDoubles refuses any non-empty stack above that maximum.
        /// </summary>
        protected const int SINGLE_SORTED_NUM_MAX = 13;          // 单牌最大值
        protected const int SINGLE_SORTED_NUM_SECOND_MAX = 12;          // 单牌第二大值
        protected const int SINGLE_SORTED_NUM_THIRD_MAX = 11;          // 单牌第三大值

        protected const int SINGLE_SORTED_NUM_MIN = 1;           // 单牌第一小值
        protected const int SINGLE_SORTED_NUM_SECOND_MIN = 2;           // 单牌第二小值
        protected const int SINGLE_SORTED_NUM_THIRD_MIN = 3;           // 单牌第三小值

        /// <summary>
        /// 等级
        /// </summary>
        protected int GetCardLvBySortedNum(int sortedNum)
        {
            return CardCommon.GetCardLvBySortedNum(sortedNum);
        }

        /// <summary>
        /// 获取排序值 
        /// </summary>
        /// <returns></returns>
        protected int GetSortedNumByCardLv(int lv)
        {
            return CardCommon.GetSortedNumByCardLv(lv);
        }

        /// <summary>
        /// 当前牌是否大于 
        /// </summary>
        /// <param name="myCardLv"></param>
        /// <param name="playedCardGroup"></param>
        /// <returns></returns>
        protected bool IsBiggerThanPlayedCards(int myCardLv, CardGroup playedCardGroup)
        {
            return playedCardGroup == null || myCardLv > playedCardGroup.GroupLv;
        }



        /// <summary>
        /// 可以出牌 为null代表有权限出任何牌 不为null时 判断出牌类型是否一致
        /// </summary>
        /// <param name="playedCardGroup"></param>
        /// <param name="groupType"></param>
        /// <returns></returns>
        protected bool CanPlay(CardGroup playedCardGroup, CardGroupType groupType)
        {
            return playedCardGroup == null || groupType == playedCardGroup.GroupType;
        }

        /// <summary>
        /// 是否有王
        /// </summary>
        protected bool HaveJoker(List<DividedCard> dividedList)
        {
            for (int i = 0; i < dividedList.Count; i++)
            {
                if (dividedList[i].Count > 0 && GameCommon.IsJoker(dividedList[i].SortedNum))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// 是否有小王和大王
        /// </summary>
        protected bool Have2Jokers(List<DividedCard> cardList)
        {
            bool redJoker = false;
            bool blackJoker = false;
            for (int i = 0; i < cardList.Count; i++)
            {
                DividedCard tmpDic = cardList[i];
                if (tmpDic.Count > 0)
                {
                    if (GameCommon.IsRedJoker(tmpDic.SortedNum))
                    {
                        redJoker = true;
                    }
                    else if (GameCommon.IsBlackJoker(tmpDic.SortedNum))
                    {
                        blackJoker = true;
                    }
                }
            }
            return (redJoker && blackJoker);
        }



        /// <summary>
        /// 获取列表中最大的牌
        /// </summary>
        /// <returns></returns>
        protected int GetMaxSortedNumInList(List<CardInfo> list)
        {
            int max = 0;
            for (int i = 0; i < list.Count; i++)
            {
                max = CommonTools.MathMax(list[i].SortedNum, max);
            }
            return max;
        }

        /// <summary>
        /// 拷贝一份无状态的的Card list
        /// </summary>
        protected List<CardInfo> CopyCardInfoList(List<CardInfo> srcList)
        {
            List<CardInfo> newList = new List<CardInfo>();
            for (int i = 0; i < srcList.Count; i++)
            {
                newList.Add(new CardInfo(srcList[i].ServerNum));
            }
            return newList;
        }

        /// <summary>
        /// 拷贝一份无状态的的divide card
        /// </summary>
        protected List<DividedCard> CopyDividedCardList(List<DividedCard> dicArray)
        {
            List<DividedCard> newArray = new List<DividedCard>();
            for (int i = 0; i < dicArray.Count; i++)
            {
                DividedCard newDic = new DividedCard(dicArray[i].SortedNum);
                newDic.AddRange(dicArray[i].CardList);
                newArray.Add(newDic);
            }
            return newArray;
        }

        /// <summary>
        /// 查找指定相同牌数量的一叠dividecard，返回剩下的
        /// </summary>
        protected DividedCard FindDividedCardByCount(List<DividedCard> list, int cardCount, out List<DividedCard> leftList)
        {
            leftList = new List<DividedCard>();
            DividedCard findedCell = null;
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i].Count == cardCount)
                {
                    if (findedCell == null)
                    {
                        findedCell = list[i];
                    }
                    else
                    {
                        leftList.Add(list[i]);
                    }
                }
                else
                {
                    leftList.Add(list[i]);
                }
            }
            return findedCell;
        }

        /// <summary>
        /// 添加CardGroup到List
        /// </summary>
        protected void AddGroup2List(ref List<CardGroup> groupList, CardGroup addGroup, bool getMax = false)
        {
            if (addGroup == null)
            {
                return;
            }

            if (groupList == null)
            {
                groupList = new List<CardGroup>();
            }

            for (int i = 0; i < groupList.Count; i++)
            {
                CardGroup card = groupList[i];
                if (card.GroupLv == addGroup.GroupLv)
                {
                    return;
                }
                if (CompareListEqual(CardCommon.ConvertCardInfoList2SeverNumList(addGroup.CardList), CardCommon.ConvertCardInfoList2SeverNumList(card.CardList)))
                {
                    QDebug.LogError("未添加");
                    return;
                }

                if (getMax)
                {
                    if (card.GroupLv > addGroup.GroupLv)
                    {
                        return;
                    }
                    else if (addGroup.GroupLv > card.GroupLv)
                    {
                        groupList.Remove(card);
                    }
                }
            }

            groupList.Add(addGroup);
        }

        /// <summary>
        /// 添加到另一个可能牌型list中
        /// </summary>
        protected void AddGroupList2List(ref List<CardGroup> groupList, List<CardGroup> addList)
        {
            if (addList != null && addList.Count > 0)
            {
                if (groupList == null)
                {
                    groupList = new List<CardGroup>();
                }
                groupList.AddRange(addList);
            }
        }

        /// <summary>
        /// 检测双连 双中间计数
        /// </summary> 
        protected List<CardInfo> CheckDoubles(List<DividedCard> arr, int count, List<CardInfo> lz)
        {
            int arrCount = 0;
            for (int i = 0; i < arr.Count; i++)
            {
                arrCount += arr[i].Count;
            }
            // The total must be exactly count * 2; for example, with count 2, stacks of 2 and 1
            // cards plus one wildcard make 4 and pass.
            if (count * 2 != arrCount + lz.Count)
            {
                return new List<CardInfo>();
            }

            List<CardInfo> candidateList = new List<CardInfo>();
            for (int i = 0; i < arr.Count; i++)
            {
                if (arr[i].Count == 0)
                {
                    continue;
                }
                if (arr[i].SortedNum > SINGLE_SORTED_NUM_MAX && arr[i].Count > 0)
                {// 大于A 并且当前count != 0 返回空列表
                    return new List<CardInfo>();
                }
                // A single needs one wildcard and a pair needs none. Three cards also take one
                // wildcard to make four, and four take none, so every non-empty stack uses at most
                // one wildcard.
                int needCount = 2 - arr[i].Count;
                if (needCount < 0)
                {
                    needCount = needCount == -2 ? 0 : 1;
                }
                if (needCount <= lz.Count)
                {
                    candidateList.AddRange(arr[i].CardList); // 候选正常牌
                    if (needCount > 0) // 使用一张癞子牌
                    {
                        lz[lz.Count - 1].WildcardNumChange2DestNum(arr[i].SortedNum);
                        candidateList.Add(lz[lz.Count - 1]);

                        lz.RemoveAt(lz.Count - 1);
                    }
                }
                else
                {
                    return new List<CardInfo>();
                }
            }
            // Leftover wildcards pair with each other, all converted to the first leftover's
            // sorted value; an odd number left over fails.
            if ((lz.Count >= 0 && lz.Count % 2 == 0))// 剩余癞子为偶数，满足对子条件
            {
                for (int i = 0; i < lz.Count; i++) // 剩余癞子全部变成同一张牌
                {
                    lz[i].WildcardNumChange2DestNum(lz[0].SortedNum);
                }

                candidateList.AddRange(lz);
                return candidateList;
            }
            return new List<CardInfo>();
        }

        /// <summary>
        /// Returns a shallow copy without the given positions. They are removed starting from the
        /// last entry of idxs, so earlier indices stay valid when idxs is ascending.
        /// </summary>
        protected List<DividedCard> GetSubArrayExceptIndex(List<DividedCard> arr, List<int> idxs)
        {
            List<DividedCard> newArray = new List<DividedCard>();
            newArray.AddRange(arr);
            for (int i = idxs.Count - 1; i >= 0; i--)
            {
                newArray.RemoveAt(idxs[i]);
            }
            return newArray;
        }

        /// <summary>
        /// 比较两个数组是否相等
        /// </summary>
        protected bool CompareListEqual(List<int> arrayA, List<int> arrayB)
        {
            bool isEqual = true;
            int index = 0;
            if (arrayA.Count == arrayB.Count)
            {
                while (isEqual && index < arrayA.Count)
                {
                    if (arrayA[index] != arrayB[index])
                    {
                        isEqual = false;
                    }
                    index++;
                }
            }
            else
            {
                return false;
            }
            return isEqual;
        }
    }
}
