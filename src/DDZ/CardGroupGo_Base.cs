/*
 * Shared helpers for classes that build playable card groups from a hand. A candidate group is
 * checked against the previously played group: a null played group allows any play, and otherwise
 * it must have the same type and a strictly higher level. Card levels and sorted numbers are
 * converted by delegating to CardCommonGo. Copy helpers produce fresh lists before wildcards are
 * reassigned. AddGroup2List collects results and skips any group whose level or ServerNum sequence
 * already appears in the list.
 */
using System.Collections.Generic;

namespace DDZ
{
    public class CardGroupGo_Base
    {
        /// <summary>
        /// Sorted-number bounds for subclasses: the four highest values run from 13 down to 10, and
        /// the four lowest run from 1 up to 4.
        /// </summary>
        protected const int SINGLE_SORTED_NUM_MAX = 13;
        protected const int SINGLE_SORTED_NUM_SECOND_MAX = 12;
        protected const int SINGLE_SORTED_NUM_THIRD_MAX = 11;
        protected const int SINGLE_SORTED_NUM_FOUR_MAX = 10;
        protected const int SINGLE_SORTED_NUM_MIN = 1;
        protected const int SINGLE_SORTED_NUM_SECOND_MIN = 2;
        protected const int SINGLE_SORTED_NUM_THIRD_MIN = 3;
        protected const int SINGLE_SORTED_NUM_FOUR_MIN = 4;

        /// <summary>
        /// 按上一出牌组找出候选牌组；飞机类牌组重写它
        /// </summary>
        public virtual List<CardGroupGo> GetCandidateCardGroupList(List<CardInfoGo> laiziArray, List<DividedCardGo> dicArray, CardGroupGo playedCardGroup)
        {
            // The default search finds nothing, so callers must handle a null result from any
            // class that does not override this method.
            return null;
        }

        /// <summary>
        /// 根据顺序值获取牌等级
        /// </summary>
        /// <param name="sortedNum"></param>
        protected int GetCardLvBySortedNum(int sortedNum)
        {
            return CardCommonGo.GetCardLvBySortedNum(sortedNum);
        }

        /// <summary>
        /// 根据等级获取排序值
        /// </summary>
        /// <param name="lv"></param>
        /// <returns></returns>
        protected int GetSortedNumByCardLv(int lv)
        {
            return CardCommonGo.GetSortedNumByCardLv(lv);
        }

        /// <summary>
        /// 牌列表与出牌组比较后是否具有资格（常规）
        /// </summary>
        /// <param name="myCardLv">当前牌组等级</param>
        /// <param name="playedCardGroup">上一出牌组信息</param>
        /// <returns></returns>
        protected bool IsBiggerThanPlayedCards(int myCardLv, CardGroupGo playedCardGroup)
        {
            // A null played group means the player is leading, so any level qualifies. Otherwise
            // the level must be strictly greater, so an equal level does not beat the played
            // group.
            return playedCardGroup == null || myCardLv > playedCardGroup.GroupLv;
        }

        /// <summary>
        /// 判断是否可以出牌
        /// </summary>
        /// <param name="playedCardGroup">上一出牌组信息</param>
        /// <param name="groupType">当前出牌类型</param>
        /// <returns></returns>
        protected bool CanPlay(CardGroupGo playedCardGroup, CardGroupTypeGo groupType)
        {
            // Only the group type is compared here. Callers that need a matching card count, such
            // as the continuous-group search, check it separately.
            return playedCardGroup == null || groupType == playedCardGroup.GroupType;
        }

        /// <summary>
        /// 得到列表中排序值最大值:排序值
        /// </summary>
        /// <param name="list">列表</param>
        /// <returns></returns>
        protected int GetMaxSortedNumInList(List<CardInfoGo> list)
        {
            // The running maximum starts at 0, so an empty list returns 0.
            int maxSortedNum = 0;
            for (int i = 0; i < list.Count; i++)
            {
                maxSortedNum = CommonTools.MathMax(list[i].SortedNum, maxSortedNum);
            }
            return maxSortedNum;
        }

        /// <summary>
        /// 复制列表(深拷贝)
        /// </summary>
        /// <param name="srcList">原列表</param>
        /// <returns></returns>
        protected List<CardInfoGo> CopyCardInfoGoList(List<CardInfoGo> srcList)
        {
            // 赋牌
            List<CardInfoGo> desList = new List<CardInfoGo>();
            for (int i = 0; i < srcList.Count; i++)
            {
                // Each copy is built only from ServerNum, so the results are separate objects that
                // wildcard reassignment can change without touching the CardInfoGo instances in
                // srcList.
                desList.Add(new CardInfoGo(srcList[i].ServerNum));
            }
            return desList;
        }

        protected List<DividedCardGo> CopyDividedCardList(List<DividedCardGo> dicArray)
        {
            List<DividedCardGo> desList = new List<DividedCardGo>();
            for (int i = 0; i < dicArray.Count; i++)
            {
                // Each source bucket gets a new DividedCardGo with the same SortedNum, filled
                // through AddRange with that bucket's CardList.
                DividedCardGo dic = new DividedCardGo(dicArray[i].SortedNum);
                dic.AddRange(dicArray[i].CardList);
                desList.Add(dic);
            }

            return desList;
        }

        // 是否存在某种count的牌
        protected DividedCardGo FindDividedCardByCount(List<DividedCardGo> list, int cardCount, out List<DividedCardGo> leftList)
        {
            // leftList is always a new list, even when no bucket matches; in that case it holds
            // every input bucket.
            leftList = new List<DividedCardGo>();

            DividedCardGo ret = null;
            // Returns the first bucket whose Count equals cardCount, and every other bucket, later
            // matches included, goes to leftList in input order. Example: counts [1,2,2] with
            // cardCount 2 return the bucket at index 1, and leftList gets indexes 0 and 2.
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i].Count == cardCount)
                {
                    // 第一个
                    if (ret == null)
                    {
                        ret = list[i];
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
            return ret;
        }


        // 添加没有添加过的 : grouplist不会为空
        protected void AddGroup2List(ref List<CardGroupGo> groupList, CardGroupGo addGroup, bool getMax = false)
        {
            // A null group is ignored, so groupList may still be null afterwards.
            if (addGroup == null)
                return;

            if (groupList == null)
            {
                groupList = new List<CardGroupGo>();
            }

            // A group is skipped when any existing group has the same level or the same ServerNum
            // sequence. With getMax, meeting a higher-level group stops without adding, and each
            // lower-level group met before that point is removed. Example: levels [3,5] plus a
            // group of level 4 remove 3, then stop at 5, leaving [5].
            for (int i = 0; i < groupList.Count; ++i)
            {
                CardGroupGo g = groupList[i];
                if (g.GroupLv == addGroup.GroupLv)
                {
                    return;
                }
                // The comparison is position by position, so the same cards in a different order
                // count as a different group.
                if (CompareListEqual(CardCommonGo.ConvertCardInfoList2SeverNumList(addGroup.CardList), CardCommonGo.ConvertCardInfoList2SeverNumList(g.CardList)))
                {
                    QDebug.LogError("未添加");
                    return;
                }

                if (getMax)
                {
                    if (g.GroupLv > addGroup.GroupLv)
                    {
                        return;
                    }

                    if (addGroup.GroupLv > g.GroupLv)
                    {
                        // Removing inside the forward loop shifts the next element into index i,
                        // so i is stepped back to check it.
                        groupList.Remove(g);
                        --i;
                    }
                }
            }

            groupList.Add(addGroup);
        }

        protected void AddGroupList2List(ref List<CardGroupGo> groupList, List<CardGroupGo> addList)
        {
            // A null or empty addList leaves groupList unchanged, possibly null. Unlike
            // AddGroup2List, this appends with no duplicate checks.
            if (addList != null && addList.Count > 0)
            {
                if (groupList == null)
                {
                    groupList = new List<CardGroupGo>();
                }

                groupList.AddRange(addList);
            }
        }

        protected List<CardInfoGo> CheckDoubles(List<DividedCardGo> arr, int count, List<CardInfoGo> lz)
        {
            // The total natural cards plus wildcards must equal exactly count*2, otherwise an
            // empty list signals failure.
            int weithNum = 0;
            for (int i = 0; i < arr.Count; i++)
            {
                weithNum += arr[i].Count;
            }

            if (count * 2 != weithNum + lz.Count)
            {
                return new List<CardInfoGo>();
            }

            List<CardInfoGo> dpATemp = new List<CardInfoGo>();
            for (int i = 0; i < arr.Count; i++)
            {
                if (arr[i].Count != 0) // 是否存在 
                {
                    // Sets how many wildcards a bucket needs to make whole pairs: 1 card needs 1,
                    // 2 need 0, 3 need 1 (making four), and 4 need 0.
                    int lessNum = 2 - arr[i].Count;
                    if (lessNum < 0)
                    {
                        lessNum = (lessNum == -2) ? 0 : 1;
                    }
                    // Wildcards are taken from the end of lz, given the bucket's sorted number,
                    // and removed from lz, so the caller's list shrinks. Example: buckets with
                    // counts [1,2], one wildcard and count 2 give 3+1=4 cards; the single borrows
                    // the wildcard, leaving lz empty.
                    if (lessNum <= lz.Count)
                    {
                        dpATemp.AddRange(arr[i].CardList);
                        if (lessNum > 0)
                        {
                            // 修改赖子大小
                            lz[lz.Count - 1].WildcardNumChange2DestNum(arr[i].SortedNum);
                            dpATemp.Add(lz[lz.Count - 1]);

                            lz.RemoveAt(lz.Count - 1);
                        }
                    }
                    else
                    {
                        return new List<CardInfoGo>();
                    }
                }
            }

            // Leftover wildcards must be even so they can pair among themselves. Each is set to
            // lz[0]'s sorted number, and with none left the pairs built so far are returned
            // unchanged.
            if (lz.Count >= 0 && lz.Count % 2 == 0)
            {
                for (int i = 0; i < lz.Count; i++)
                {
                    lz[i].WildcardNumChange2DestNum(lz[0].SortedNum);
                }
                dpATemp.AddRange(lz);
                return dpATemp;
            }

            return new List<CardInfoGo>();
        }

        /// <summary>
        ///  得到剔除指定元素后的数组
        /// </summary>
        /// <param name="arr"></param>
        /// <param name="idxs"></param>
        /// <returns></returns>
        protected List<DividedCardGo> GetSubArrayExceptIndex(List<DividedCardGo> arr, List<int> idxs)
        {
            List<DividedCardGo> subArr = new List<DividedCardGo>();
            subArr.AddRange(arr);
            // Indexes are removed from last to first so that earlier removals don't shift
            // positions still to be removed; this assumes idxs is ascending. Example: idxs [1,3]
            // on five items removes 3, then 1. arr itself is not modified.
            for (int i = idxs.Count - 1; i >= 0; i--)
            {
                subArr.RemoveAt(idxs[i]);
            }

            return subArr;
        }

        protected bool CompareListEqual(List<int> arrayA, List<int> arrayB)
        {
            bool bEqual = true;

            if (arrayA.Count != arrayB.Count)
            {
                return false;
            }

            // The loop does not exit early; it only clears the flag on a mismatch, and lists of
            // different lengths have already returned false.
            for (int i = 0; i < arrayA.Count; i++)
            {
                if (arrayA[i] != arrayB[i])
                {
                    bEqual = false;
                }
            }

            return bEqual;
        }
    }
}
