/*
 * Classifies a played set of cards into a group type and level, and builds candidate groups and
 * hint sets from a selection of cards. GetCardGroupGoType first asks the shared bomb finder, and
 * otherwise dispatches a numeric type code to one pattern check; each check writes the type and
 * level through ref parameters, and only on a match. GetAllValidCardGroupList types the
 * already-played cards that way, splits the selection into wildcards and per-value groups, and
 * passes both to static finder instances chosen by card count. GetFixOutCardsList runs that search
 * to reorder server card numbers. Change3CardsTips groups cards by value and picks three leftover
 * cards around straights and pair runs.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace DDZ
{
    public static class CardUtilGo
    {
        /// <summary>
        /// Builds a fresh object of the runtime type, then walks only its public fields, so
        /// properties are not copied. Fields that do not implement IList are assigned directly, so
        /// reference-typed values end up shared with the source. For list fields it reuses whatever
        /// list the new object's constructor created and appends a recursive copy of each source
        /// element. If the constructor left that field null, the copy keeps null and nothing is
        /// copied into it.
        /// </summary>
        public static T DeepCopy<T>(T obj)
        {
            // Activator.CreateInstance needs a public parameterless constructor on the runtime
            // type, and obj must not be null because GetType is called on it.
            object retval = Activator.CreateInstance(obj.GetType());
            FieldInfo[] fields = obj.GetType().GetFields();
            foreach (FieldInfo field in fields)
            {
                // GetInterface matches the non-generic IList by name, so List<T> fields take the
                // list branch below.
                if (field.FieldType.GetInterface("IList", false) == null)
                {
                    field.SetValue(retval, field.GetValue(obj));
                    continue;
                }
                // The list is read from retval, not from obj, so items are appended to the copy's
                // own list instead of to the source's.
                System.Collections.IList arr = (System.Collections.IList)field.GetValue(retval);
                if (arr != null)
                {
                    foreach (object item in (System.Collections.IList)field.GetValue(obj))
                    {
                        arr.Add(DeepCopy(item));
                    }
                }
            }
            return (T)retval;
        }

        /// <summary>
        /// Bombs take priority over the type code: when the bomb finder reports BOMB_CARD, its type
        /// and level are returned at once. Otherwise outCardsType selects one pattern check, from 1
        /// for a single to 13 for the linked-quad checks. On no match, or for any other code such
        /// as 0, the result is NULL with lv 0. The checks read fixed positions, so cardList must be
        /// non-empty and already ordered by value.
        /// </summary>
        public static CardGroupTypeGo GetCardGroupGoType(List<CardInfoGo> cardList, int outCardsType, out int lv)
        {
            // Checked before the type code, so a bomb is recognised whatever code the caller
            // passes.
            var bombGroup = _cardGroup_Bomb.GetBombCardGroup(cardList);
            if (bombGroup != null && bombGroup.GroupType == CardGroupTypeGo.BOMB_CARD)
            {
                lv = bombGroup.GroupLv;
                return bombGroup.GroupType;
            }
            var ctype = CardGroupTypeGo.NULL;
            // lv is an out parameter and the pattern checks overwrite it only on a match, so it
            // must be given a value here.
            lv = 0;
            if (ctype == CardGroupTypeGo.NULL)
            {
                if (outCardsType == 1)
                {
                    // Code 1 is accepted without inspecting the list; the level comes from the
                    // first card.
                    ctype = CardGroupTypeGo.SINGLE_CARD;
                    lv = CardCommon.GetCardLvBySortedNum(cardList[0].SortedNum);
                }
                else if (outCardsType == 2)
                {
                    Is2(cardList, ref ctype, ref lv);
                }
                else if (outCardsType == 3)
                {
                    Is3(cardList, ref ctype, ref lv);
                }
                else if (outCardsType == 4)
                {
                    Is31(cardList, ref ctype, ref lv);
                }
                else if (outCardsType == 5)
                {
                    Is32(cardList, ref ctype, ref lv);
                }
                else if (outCardsType == 6)
                {
                    IsShunZi(cardList, ref ctype, ref lv);
                }
                else if (outCardsType == 7)
                {
                    
                    IsLianDui(cardList, ref ctype, ref lv);
                }
                else if (outCardsType == 8)
                {
                    
                    IsAircraft(cardList, ref ctype, ref lv);
                }
                else if (outCardsType == 9)
                {
                    IsAircraftWithSingle(cardList, ref ctype, ref lv);
                }
                else if (outCardsType == 10)
                {
                    IsAircraftWithPair(cardList, ref ctype, ref lv);
                }
                else if (outCardsType == 11)
                {
                    Is411(cardList, ref ctype, ref lv);
                }
                else if (outCardsType == 12)
                {
                    Is422(cardList, ref ctype, ref lv);
                }
                else if (outCardsType == 13)
                {
                    // All four run, but each first requires its own length (8, 12, 16 or 20), so
                    // at most one of them can set the type.
                    Is44(cardList, ref ctype, ref lv);
                    Is444(cardList, ref ctype, ref lv);
                    Is4444(cardList, ref ctype, ref lv);
                    Is44444(cardList, ref ctype, ref lv);
                }
            }
            return ctype;
        }

        /// <summary>
        /// Matches eight cards as two runs of four equal values whose values differ by exactly one,
        /// in either order. The level adds 1000 per card to the lower value, so 5,5,5,5,4,4,4,4
        /// gives 8000 + 4 = 8004. While SortedNum stays below 1000, any longer linked bomb outranks
        /// every shorter one.
        /// </summary>
        private static void Is44(List<CardInfoGo> li, ref CardGroupTypeGo ct, ref int lv)
        {
            if (li.Count != 8)
            {
                return;
            }
            var lv0 = li[0].SortedNum;
            var lv4 = li[4].SortedNum;
            if (li[0].SortedNum == li[3].SortedNum && li[4].SortedNum == li[7].SortedNum && Math.Abs(lv0 - lv4) == 1)
            {
                ct = CardGroupTypeGo.BOMB_CARD;
                lv = 1000 * li.Count + Math.Min(lv0, lv4);
            }
        }

        /// <summary>
        /// Same rule for three quads: each neighbouring pair of quads must differ by one, and the
        /// level is 12000 plus the smaller of the first and last quad values.
        /// </summary>
        private static void Is444(List<CardInfoGo> li, ref CardGroupTypeGo ct, ref int lv)
        {
            if (li.Count != 12)
            {
                return;
            }
            var lv0 = li[0].SortedNum;
            var lv4 = li[4].SortedNum;
            var lv8 = li[8].SortedNum;
            if (li[0].SortedNum == li[3].SortedNum && li[4].SortedNum == li[7].SortedNum && li[8].SortedNum == li[11].SortedNum && Math.Abs(lv0 - lv4) == 1 && Math.Abs(lv4 - lv8) == 1)
            {
                ct = CardGroupTypeGo.BOMB_CARD;
                lv = 1000 * li.Count + Math.Min(lv8, lv0);
            }
        }

        /// <summary>
        /// Four quads, each neighbouring pair differing by one; the level is 16000 plus the smaller
        /// of the first and last quad values.
        /// </summary>
        private static void Is4444(List<CardInfoGo> li, ref CardGroupTypeGo ct, ref int lv)
        {
            if (li.Count != 16)
            {
                return;
            }
            var lv0 = li[0].SortedNum;
            var lv4 = li[4].SortedNum;
            var lv8 = li[8].SortedNum;
            var lv12 = li[12].SortedNum;
            if (li[0].SortedNum == li[3].SortedNum && li[4].SortedNum == li[7].SortedNum && li[8].SortedNum == li[11].SortedNum && li[12].SortedNum == li[15].SortedNum && Math.Abs(lv0 - lv4) == 1 && Math.Abs(lv4 - lv8) == 1 && Math.Abs(lv8 - lv12) == 1)
            {
                ct = CardGroupTypeGo.BOMB_CARD;
                lv = 1000 * li.Count + Math.Min(lv12, lv0);
            }
        }

        /// <summary>
        /// Five quads, each neighbouring pair differing by one; the level is 20000 plus the smaller
        /// of the first and last quad values.
        /// </summary>
        private static void Is44444(List<CardInfoGo> li, ref CardGroupTypeGo ct, ref int lv)
        {
            if (li.Count != 20)
            {
                return;
            }
            var lv0 = li[0].SortedNum;
            var lv4 = li[4].SortedNum;
            var lv8 = li[8].SortedNum;
            var lv12 = li[12].SortedNum;
            var lv16 = li[16].SortedNum;
            if (li[0].SortedNum == li[3].SortedNum && li[4].SortedNum == li[7].SortedNum && li[8].SortedNum == li[11].SortedNum && li[12].SortedNum == li[15].SortedNum && li[16].SortedNum == li[19].SortedNum && Math.Abs(lv0 - lv4) == 1 && Math.Abs(lv4 - lv8) == 1 && Math.Abs(lv8 - lv12) == 1 && Math.Abs(lv12 - lv16) == 1)
            {
                ct = CardGroupTypeGo.BOMB_CARD;
                lv = 1000 * li.Count + Math.Min(lv16, lv0);
            }
        }

        /// <summary>
        /// Only the first two cards are compared, and the list length is not checked.
        /// </summary>
        private static void Is2(List<CardInfoGo> li, ref CardGroupTypeGo ct, ref int lv)
        {
            if (li[0].SortedNum == li[1].SortedNum)
            {
                ct = CardGroupTypeGo.DOUBLE_CARD;
                lv = CardCommon.GetCardLvBySortedNum(li[0].SortedNum);
            }
        }

        /// <summary>
        /// Needs exactly two cards, one for which IsLittleWangSortNum holds and one for which
        /// IsBigWangSortNum holds, in either order. Its fixed level of 6000 sits below the
        /// 8000-and-up levels that the linked-quad checks produce.
        /// </summary>
        public static void IsRocket(List<CardInfoGo> li, ref CardGroupTypeGo ct, ref int lv)
        {
            if (li != null && li.Count == 2)
            {
                if (GameCommon.IsLittleWangSortNum(li[0].SortedNum) && GameCommon.IsBigWangSortNum(li[1].SortedNum) || GameCommon.IsLittleWangSortNum(li[1].SortedNum) && GameCommon.IsBigWangSortNum(li[0].SortedNum))
                {
                    ct = CardGroupTypeGo.ROCKET;
                    lv = 6000;
                }
            }
        }

        /// <summary>
        /// Compares the first three cards only; the level comes from that value.
        /// </summary>
        private static void Is3(List<CardInfoGo> li, ref CardGroupTypeGo ct, ref int lv)
        {
            if (li[0].SortedNum == li[1].SortedNum && li[0].SortedNum == li[2].SortedNum)
            {
                ct = CardGroupTypeGo.THREE_CARD;
                lv = CardCommon.GetCardLvBySortedNum(li[0].SortedNum);
            }
        }

        /// <summary>
        /// The three equal cards must come first and the fourth must differ, so a list with the
        /// single first, like 9,5,5,5, is not recognised.
        /// </summary>
        private static void Is31(List<CardInfoGo> li, ref CardGroupTypeGo ct, ref int lv)
        {
            if (li[0].SortedNum == li[1].SortedNum && li[1].SortedNum == li[2].SortedNum && li[0].SortedNum != li[3].SortedNum)
            {
                ct = CardGroupTypeGo.THREE_WITH_ONE_SINGLE;
                lv = CardCommon.GetCardLvBySortedNum(li[0].SortedNum);
            }
        }

        /// <summary>
        /// Returns the finder's group type whatever it is, and NULL only when the finder returns no
        /// group. Unlike GetCardGroupGoType, it does not filter for BOMB_CARD.
        /// </summary>
        public static CardGroupTypeGo GetBombGroupType(List<CardInfoGo> cardList)
        {
            var bombGroup = _cardGroup_Bomb.GetBombCardGroup(cardList);
            var result = CardGroupTypeGo.NULL;
            if (bombGroup != null)
            {
                result = bombGroup.GroupType;
            }
            return result;
        }

        /// <summary>
        /// Requires a strictly descending run that drops by one from the first card, e.g.
        /// 9,8,7,6,5. The length is not checked here, and the level comes from the highest card.
        /// </summary>
        private static void IsShunZi(List<CardInfoGo> li, ref CardGroupTypeGo ct, ref int lv)
        {
            bool r = true;
            var fnum = li[0].SortedNum;
            for (int i = 0; i < li.Count; i++)
            {
                if (li[i].SortedNum != fnum - i)
                {
                    r = false;
                    break;
                }
            }
            if (r)
            {
                ct = CardGroupTypeGo.SHUNZI_CARD;
                lv = CardCommon.GetCardLvBySortedNum(fnum);
            }
        }

        /// <summary>
        /// Needs an even count, equal cards in each pair, and each pair one below the previous. For
        /// 6,6,5,5,4,4 the second loop expects 6 at i=0, 6-1=5 at i=2 and 6-2=4 at i=4.
        /// </summary>
        private static void IsLianDui(List<CardInfoGo> li, ref CardGroupTypeGo ct, ref int lv)
        {
            bool r = true;
            var fnum = li[0].SortedNum;
            if (li.Count % 2 != 0)
                r = false;
            for (int i = 0; i < li.Count - 1; i += 2)
            {
                if (li[i].SortedNum != li[i + 1].SortedNum)
                {
                    r = false;
                    break;
                }
            }
            for (int i = 0; i < li.Count - 1; i += 2)
            {
                if (li[i].SortedNum != fnum - i / 2)
                {
                    r = false;
                    break;
                }
            }
            if (r)
            {
                ct = CardGroupTypeGo.LIANDUI_CARD;
                lv = CardCommon.GetCardLvBySortedNum(li[0].SortedNum);
            }
        }

        /// <summary>
        /// Expects the triple in positions 0–2 and the pair in positions 3–4, with different
        /// values, e.g. 8,8,8,3,3; the level comes from the triple.
        /// </summary>
        private static void Is32(List<CardInfoGo> li, ref CardGroupTypeGo ct, ref int lv)
        {
            if (li[0].SortedNum == li[1].SortedNum && li[1].SortedNum == li[2].SortedNum && li[3].SortedNum == li[4].SortedNum && li[0].SortedNum != li[3].SortedNum)
            {
                ct = CardGroupTypeGo.THREE_WITH_ONE_PAIR;
                lv = CardCommon.GetCardLvBySortedNum(li[0].SortedNum);
            }
        }

        /// <summary>
        /// The condition reduces to the first four cards being equal; the two attached cards are
        /// not inspected.
        /// </summary>
        private static void Is411(List<CardInfoGo> li, ref CardGroupTypeGo ct, ref int lv)
        {
            if (li[0].SortedNum == li[3].SortedNum && li[1].SortedNum == li[2].SortedNum && li[2].SortedNum == li[3].SortedNum)
            {
                ct = CardGroupTypeGo.FOUR_WITH_TWO_SINGLE;
                lv = CardCommon.GetCardLvBySortedNum(li[0].SortedNum);
            }
        }

        /// <summary>
        /// Uses the same first-four test as Is411, so only the type code separates
        /// four-with-two-singles from four-with-two-pairs; the attached pairs are not checked.
        /// </summary>
        private static void Is422(List<CardInfoGo> li, ref CardGroupTypeGo ct, ref int lv)
        {
            if (li[0].SortedNum == li[3].SortedNum && li[1].SortedNum == li[2].SortedNum && li[2].SortedNum == li[3].SortedNum)
            {
                ct = CardGroupTypeGo.FOUR_WITH_TWO_PAIR;
                lv = CardCommon.GetCardLvBySortedNum(li[0].SortedNum);
            }
        }

        /// <summary>
        /// Checks only that the count is a multiple of three and that the last three cards share a
        /// value; the first comparison against cf always holds. The level comes from the first
        /// card.
        /// </summary>
        private static void IsAircraft(List<CardInfoGo> li, ref CardGroupTypeGo ct, ref int lv)
        {
            bool r = true;
            var cn = li.Count;
            if (cn % 3 != 0)
                r = false;
            var cf = li[cn - 1].SortedNum;
            if (li[cn - 1].SortedNum != cf || li[cn - 2].SortedNum != cf || li[cn - 3].SortedNum != cf)
                r = false;
            if (r)
            {
                ct = CardGroupTypeGo.AIRCRAFT_CARD;
                lv = CardCommon.GetCardLvBySortedNum(li[0].SortedNum);
            }
        }

        /// <summary>
        /// Only two things are tested: the count is a multiple of four, and the first three cards
        /// share a value.
        /// </summary>
        private static void IsAircraftWithSingle(List<CardInfoGo> li, ref CardGroupTypeGo ct, ref int lv)
        {
            bool r = true;
            var cn = li.Count;
            if (cn % 4 != 0)
                r = false;
            var cf = li[0].SortedNum;
            if (li[1].SortedNum != cf || li[2].SortedNum != cf)
                r = false;
            if (r)
            {
                ct = CardGroupTypeGo.AIRCRAFT_SINGLE_CARD;
                lv = CardCommon.GetCardLvBySortedNum(li[0].SortedNum);
            }
        }

        /// <summary>
        /// Tests for a count that is a multiple of five, three equal cards at the front and equal
        /// last two cards, e.g. 7,7,7,6,6,6,3,3,4,4.
        /// </summary>
        private static void IsAircraftWithPair(List<CardInfoGo> li, ref CardGroupTypeGo ct, ref int lv)
        {
            bool r = true;
            var cn = li.Count;
            if (cn % 5 != 0)
                r = false;
            var cf = li[0].SortedNum;
            if (li[1].SortedNum != cf || li[2].SortedNum != cf || li[cn - 1].SortedNum != li[cn - 2].SortedNum)
                r = false;
            if (r)
            {
                ct = CardGroupTypeGo.AIRCRAFT_DOUBLE_CARD;
                lv = CardCommon.GetCardLvBySortedNum(li[0].SortedNum);
            }
        }

        #region 智能提示

        /// <summary>
        /// Separates wildcard cards into laiziArray and groups the rest by SortedNum into
        /// dividedList, in order of first appearance and holding only values that occur. The return
        /// value is the same groups padded by FillListWithAllCardTypes into a fixed fifteen-slot
        /// list.
        /// </summary>
        private static List<DividedCardGo> GetDividedCardList(List<CardInfoGo> selectCards, out List<CardInfoGo> laiziArray,
            out List<DividedCardGo> dividedList)
        {
            var selectCardsLiZhi = new List<CardInfoGo>();
            laiziArray = new List<CardInfoGo>();
            for (var i = 0; i < selectCards.Count; i++)
            {
                if (selectCards[i].IsWildcardGo)
                {
                    laiziArray.Add(selectCards[i]);
                    continue;
                }

                selectCardsLiZhi.Add(selectCards[i]);
            }

            // 先把普通牌按点数分组
            dividedList = new List<DividedCardGo>();
            for (var i = 0; i < selectCardsLiZhi.Count; i++)
            {
                var card = selectCardsLiZhi[i];
                UpdateDividedList(ref dividedList, card);
            }

            return FillListWithAllCardTypes(dividedList);
        }

        /// <summary>
        /// Does a linear search for a group with the card's value; the card joins the first match
        /// or starts a new group, so each value appears once.
        /// </summary>
        private static void UpdateDividedList(ref List<DividedCardGo> dividedCardList, CardInfoGo card)
        {
            var isFind = false;
            for (var k = 0; k < dividedCardList.Count; k++)
            {
                var temp = dividedCardList[k];
                if (temp.SortedNum == card.SortedNum)
                {
                    isFind = true;
                    temp.Add(card);
                    break;
                }
            }

            if (!isFind)
            {
                dividedCardList.Add(new DividedCardGo(card.SortedNum, card));
            }
        }

        // 把存在和不存在的牌都添加到里面 计算顺子或者连对时会用到
        private static List<DividedCardGo> FillListWithAllCardTypes(List<DividedCardGo> all)
        {
            // Produces exactly fifteen slots in descending order: one for 15, one for 14, then 13
            // down to 1. Each slot uses the existing group where found and an empty placeholder
            // otherwise, so for values 1–13 the slot index is 15 minus SortedNum. The wang groups
            // are only taken from the front of all (big at index 0, little at index 0 or 1), so
            // this relies on all starting with its highest values.
            var temp = new List<DividedCardGo>();
            if (all.Count > 0 && GameCommon.IsBigWangSortNum(all[0].SortedNum))
            {
                temp.Add(all[0]);
            }
            else
            {
                temp.Add(new DividedCardGo(15));
            }

            if (all.Count > 1 && (GameCommon.IsLittleWangSortNum(all[0].SortedNum) || GameCommon.IsLittleWangSortNum(all[1].SortedNum)))
                temp.Add(GameCommon.IsLittleWangSortNum(all[0].SortedNum) ? all[0] : all[1]);
            else
                temp.Add(new DividedCardGo(14));

            for (var i = 13; i >= 1; i--)
            {
                var isFind = false;
                for (var j = 0; j < all.Count; j++)
                {
                    if (all[j].SortedNum == i)
                    {
                        isFind = true;
                        temp.Add(all[j]);
                        break;
                    }
                }

                if (!isFind)
                {
                    temp.Add(new DividedCardGo(i));
                }
            }

            return temp;
        }

        // 返回所有连续相同张数(1或2)的牌
        private static List<List<CardInfoGo>> FindContinous(List<DividedCardGo> arr, int cell_count)
        {
            // Reads the ascending list that Change3CardsTips makes by reversing the filled list,
            // where index j holds value j+1. From each start it takes the first cell_count cards
            // of consecutive slots until a slot has too few cards. It keeps runs of at least five
            // singles or three pairs, then sorts the kept runs longest first.
            var r = new List<List<CardInfoGo>>();
            var card_len = 11;

            for (var i = 0; i < card_len; i++)
            {
                var count = 0;
                var temp = new List<CardInfoGo>();
                // Each start i may read up to 11 - i further slots, so the read index stays within
                // 0–11 and values above 12 never join a run.
                while (count <= card_len - i)
                {
                    var index = i + count;
                    var card = arr[index];
                    count++;
                    // A slot with fewer than cell_count cards ends the run; it is counted but
                    // contributes no cards.
                    if (cell_count - card.Count > 0)
                    {
                        break;
                    }

                    for (var j = 0; j < cell_count; j++)
                    {
                        temp.Add(card.CardList[j]);
                    }
                }

                var list_count = temp.Count;
                // With singles at 3,4,5,6,7, the start at value 3 yields five cards and is kept,
                // while the start at 4 yields four and is dropped.
                if ((cell_count == 1 && list_count >= 5) || (cell_count == 2 && list_count >= 6))
                {
                    r.Add(temp);
                }
            }

            if (r.Count > 0)
            {
                //降序排列
                r.Sort(delegate(List<CardInfoGo> a, List<CardInfoGo> b)
                {
                    return b.Count - a.Count; //从大到小排序的
                });
            }

            return r;
        }

        // 三带一 三带一对
        public static List<List<CardInfoGo>> Change3CardsTips(List<CardInfoGo> all)
        {
            // Groups adjacent cards with equal SortedNum, so all must keep equal values together;
            // an empty list yields an empty result. Both lists are reversed: FindContinous reads
            // the filled list in ascending order, and if all was sorted high to low, Dan3Cards and
            // Dui3Cards scan lowest values first. For each pair run and then each single run, it
            // removes that run from a fresh copy and looks for three singles and for a pair plus a
            // single, keeping distinct results.
            var result = new List<List<CardInfoGo>>();

            var cardsList = new List<DividedCardGo>();
            DividedCardGo card = null;
            for (var i = 0; i < all.Count; i++)
            {
                if (card == null)
                {
                    card = new DividedCardGo(all[i].SortedNum, all[i]);
                }
                else if (card.SortedNum == all[i].SortedNum)
                {
                    card.Add(all[i]);
                }
                else
                {
                    cardsList.Add(card);
                    card = new DividedCardGo(all[i].SortedNum, all[i]);
                }

                // A group is only pushed when a new value starts, so the last group in progress is
                // added here.
                if (i == all.Count - 1)
                {
                    cardsList.Add(card);
                }
            }

            var processedList = FillListWithAllCardTypes(cardsList);

            cardsList.Reverse();
            processedList.Reverse();

            var singleGroup = FindContinous(processedList, 1); // 单顺
            var doubleGroup = FindContinous(processedList, 2); // 连对

            // 长连对有时候匹配到3个连续顺子时，会导致匹配3带1、3带1对出错，所以要从每个连对顺子中拿走，确保不同的顺子拆分后还能匹配出其他的结果
            for (var m = 0; m < doubleGroup.Count; m++)
            {
                // Each run works on its own deep copy, so removals for one run never leak into the
                // next run or into cardsList.
                var copyArr = new List<DividedCardGo>();
                for (var i = 0; i < cardsList.Count; i++)
                {
                    var model = new DividedCardGo(cardsList[i].SortedNum);
                    for (var j = 0; j < cardsList[i].CardList.Count; j++)
                    {
                        model.CardList.Add(DeepCopy(cardsList[i].CardList[j]));
                    }

                    copyArr.Add(model);
                }

                for (var i = 0; i < doubleGroup[m].Count; i++)
                {
                    for (var j = 0; j < copyArr.Count; j++)
                    {
                        if (copyArr[j].SortedNum == doubleGroup[m][i].SortedNum)
                        {
                            for (var k = 0; k < copyArr[j].CardList.Count; k++)
                            {
                                // Cards are matched by ServerNum rather than by reference because
                                // the copies are distinct objects; one card is removed per run
                                // card.
                                if (copyArr[j].CardList[k].ServerNum == doubleGroup[m][i].ServerNum)
                                {
                                    copyArr[j].CardList.Remove(copyArr[j].CardList[k]);
                                    break;
                                }
                            }

                            break;
                        }
                    }
                }

                // Dan3Cards and Dui3Cards read the copy after the run is removed, so cards used by
                // the run cannot appear in the result.
                var dan3 = Dan3Cards(copyArr);
                if (dan3 != null)
                {
                    AddNoRepeatArray(result, dan3);
                }

                var dui3 = Dui3Cards(copyArr);
                if (dui3 != null)
                {
                    AddNoRepeatArray(result, dui3);
                }
            }

            for (var m = 0; m < singleGroup.Count; m++)
            {
                var copyArr = new List<DividedCardGo>();
                for (var i = 0; i < cardsList.Count; i++)
                {
                    var model = new DividedCardGo(cardsList[i].SortedNum);
                    for (var j = 0; j < cardsList[i].CardList.Count; j++)
                    {
                        model.CardList.Add(DeepCopy(cardsList[i].CardList[j]));
                    }

                    copyArr.Add(model);
                }

                for (var i = 0; i < singleGroup[m].Count; i++)
                {
                    for (var j = 0; j < copyArr.Count; j++)
                    {
                        if (copyArr[j].SortedNum == singleGroup[m][i].SortedNum)
                        {
                            for (var k = 0; k < copyArr[j].CardList.Count; k++)
                            {
                                if (copyArr[j].CardList[k].ServerNum == singleGroup[m][i].ServerNum)
                                {
                                    copyArr[j].CardList.Remove(copyArr[j].CardList[k]);
                                    break;
                                }
                            }

                            break;
                        }
                    }
                }

                var dan3 = Dan3Cards(copyArr);
                if (dan3 != null)
                {
                    AddNoRepeatArray(result, dan3);
                }

                var dui3 = Dui3Cards(copyArr);
                if (dui3 != null)
                {
                    AddNoRepeatArray(result, dui3);
                }
            }


            // Fallback on the unsplit groups when no run produced anything; results are added here
            // without the duplicate check.
            if (result.Count == 0)
            {
                var dan3 = Dan3Cards(cardsList);
                if (dan3 != null)
                    result.Add(dan3);
                var dui3 = Dui3Cards(cardsList);
                if (dui3 != null)
                    result.Add(dui3);
            }

            return result;
        }

        /// <summary>
        /// Treats two sets as duplicates when their first three cards have the same SortedNum in
        /// the same order. Both finders return exactly three cards, so all three indices exist.
        /// </summary>
        private static void AddNoRepeatArray(List<List<CardInfoGo>> result, List<CardInfoGo> oneArr)
        {
            var isFind = false;
            for (var k = 0; k < result.Count; k++)
            {
                var arr = result[k];
                if (arr[0].SortedNum == oneArr[0].SortedNum && arr[1].SortedNum == oneArr[1].SortedNum && arr[2].SortedNum == oneArr[2].SortedNum)
                {
                    isFind = true;
                    break;
                }
            }

            if (!isFind)
            {
                result.Add(oneArr);
            }
        }

        /// <summary>
        /// Collects the first three value groups that hold exactly one card below 13, in list
        /// order. It returns them only if exactly three were found, otherwise null; with singles 4,
        /// 6, 9 and 11 it returns 4, 6, 9.
        /// </summary>
        private static List<CardInfoGo> Dan3Cards(List<DividedCardGo> cardsArray)
        {
            var result = new List<CardInfoGo>();
            for (var i = 0; i < cardsArray.Count; i++)
            {
                if (cardsArray[i].Count == 1 && cardsArray[i].SortedNum < 13)
                {
                    result.AddRange(cardsArray[i].CardList);
                }

                if (result.Count >= 3)
                {
                    break;
                }
            }

            return result.Count == 3 ? result : null;
        }

        /// <summary>
        /// Builds one pair plus one single, both below 13: a pair is only taken while the result
        /// holds 0 or 1 cards, and a single only while the count is even. Pair 5 then single 7 goes
        /// to 2, then 3 cards; single 7 then pair 5 goes to 1, then 3. A second single is refused
        /// because the count is odd, and anything but exactly three cards returns null.
        /// </summary>
        private static List<CardInfoGo> Dui3Cards(List<DividedCardGo> cardsArray)
        {
            var result = new List<CardInfoGo>();
            for (var i = 0; i < cardsArray.Count; i++)
            {
                if (cardsArray[i].Count == 2 && cardsArray[i].SortedNum < 13 && result.Count <= 1)
                {
                    result.AddRange(cardsArray[i].CardList);
                }

                //单牌拆一张，避免不够带2个
                if (cardsArray[i].Count == 1 && cardsArray[i].SortedNum < 13 && result.Count % 2 == 0)
                {
                    result.AddRange(cardsArray[i].CardList);
                }

                if (result.Count >= 3)
                {
                    break;
                }
            }

            return result.Count == 3 ? result : null;
        }

        #endregion


        /// <summary>
        /// One instance of each group finder lives for the whole type and is shared by every call.
        /// </summary>
        private static CardGroupGo_1 _cardGroup_1 = new CardGroupGo_1();
        private static CardGroupGo_2 _cardGroup_2 = new CardGroupGo_2();
        private static CardGroupGo_3 _cardGroup_3 = new CardGroupGo_3();
        private static CardGroupGo_31 _cardGroup_31 = new CardGroupGo_31();
        private static CardGroupGo_32 _cardGroup_32 = new CardGroupGo_32();
        private static CardGroupGo_411 _cardGroup_411 = new CardGroupGo_411();
        private static CardGroupGo_422 _cardGroup_422 = new CardGroupGo_422();
        private static CardGroupGo_3311 _cardGroup_3311 = new CardGroupGo_3311();
        private static CardGroupGo_3322 _cardGroup_3322 = new CardGroupGo_3322();
        private static CardGroupGo_333111 _cardGroup_333111 = new CardGroupGo_333111();
        private static CardGroupGo_333222 _cardGroup_333222 = new CardGroupGo_333222();
        private static CardGroupGo_33331111 _cardGroup_33331111 = new CardGroupGo_33331111();
        private static CardGroupGo_33332222 _cardGroup_33332222 = new CardGroupGo_33332222();
        private static CardGroupGo_3333311111 _cardGroup_3333311111 = new CardGroupGo_3333311111();
        private static CardGroupGo_44 _cardGroup_44 = new CardGroupGo_44();
        private static CardGroupGo_444 _cardGroup_444 = new CardGroupGo_444();
        private static CardGroupGo_4444 _cardGroup_4444 = new CardGroupGo_4444();
        private static CardGroupGo_44444 _cardGroup_44444 = new CardGroupGo_44444();

        private static CardGroupGo_Bomb _cardGroup_Bomb = new CardGroupGo_Bomb();
        private static CardGroupGo_wangBomb _cardGroup_wangBomb = new CardGroupGo_wangBomb();

        private static CardGroupGo_Continuous _cardGroup_Continuous = new CardGroupGo_Continuous();

        /// <summary>
        /// 获取当前选择的牌的所有的候选牌组
        /// </summary>
        /// <param name="selectedCardList">当前选择的牌的列表</param>
        /// <param name="playedCardList">已经出的牌组</param>
        /// <returns>当前选择牌的所有候选牌组</returns>
        public static List<CardGroupGo> GetAllValidCardGroupList(List<CardInfoGo> selectedCardList, List<CardInfoGo> playedCardList, int upCardsType = 0)
        {
            // A null or empty selection returns null, not an empty list. The played cards are
            // typed through GetCardGroupGoType with upCardsType, so with the default 0 only a bomb
            // gets a type and any other played set becomes NULL.
            if (selectedCardList == null || selectedCardList.Count == 0)
            {
                return null;
            }

            var allCandidateList = new List<CardGroupGo>();

            CardGroupGo playedCardGroup = null;
            if (playedCardList != null && playedCardList.Count > 0)
            {
                int lv = 0;
                var cardGroupType = GetCardGroupGoType(playedCardList, upCardsType, out lv);
                playedCardGroup = new CardGroupGo(playedCardList, cardGroupType, lv);
            }


            // King-bomb and bomb candidates are kept only when they use every selected card, so a
            // selection with extra cards never becomes a bomb.
            var candidateWangBombCardGroupList = _cardGroup_wangBomb.GetCandidateCardGroupList(selectedCardList, playedCardGroup);
            if (candidateWangBombCardGroupList != null && candidateWangBombCardGroupList.CardList.Count == selectedCardList.Count)
            {
                allCandidateList.Add(candidateWangBombCardGroupList);
            }

            var candidateBombCardGroupList = _cardGroup_Bomb.GetCandidateCardGroupList(selectedCardList, playedCardGroup);
            if (candidateBombCardGroupList != null && candidateBombCardGroupList.CardList.Count == selectedCardList.Count)
            {
                allCandidateList.Add(candidateBombCardGroupList);
            }

            List<CardInfoGo> laiziArray;
            List<DividedCardGo> dividedList;

            // rebuildArray is the padded fifteen-slot view used by the run and wing finders;
            // dividedList holds only present values and feeds the fixed-size finders.
            var rebuildArray = GetDividedCardList(selectedCardList, out laiziArray, out dividedList);

            var cardsCn = selectedCardList.Count;
            // For five or more cards, run finders are tried in the order pairs, aircraft,
            // straight. Together with the bombs before them, this order decides which candidate
            // comes first for GetFixOutCardsList.
            if (cardsCn >= 5)
            {
                AddGroupList2List(ref allCandidateList, _cardGroup_Continuous.GetCandidateCardGroupList(laiziArray, rebuildArray, 2, cardsCn, playedCardGroup)); //连对
                AddGroupList2List(ref allCandidateList, _cardGroup_Continuous.GetCandidateCardGroupList(laiziArray, rebuildArray, 3, cardsCn, playedCardGroup)); //飞机
                AddGroupList2List(ref allCandidateList, _cardGroup_Continuous.GetCandidateCardGroupList(laiziArray, rebuildArray, 1, cardsCn, playedCardGroup)); //顺子
            }

            // Only counts 1–6, 8, 10, 12, 15, 16 and 20 reach a fixed-shape finder; other counts
            // rely solely on the bomb and run finders above.
            switch (cardsCn)
            {
                case 1:
                    AddGroupList2List(ref allCandidateList, _cardGroup_1.GetCandidateCardGroupList(laiziArray, dividedList, playedCardGroup));
                    break;
                case 2:
                    AddGroupList2List(ref allCandidateList, _cardGroup_2.GetCandidateCardGroupList(laiziArray, dividedList, playedCardGroup));
                    break;
                case 3:
                    AddGroupList2List(ref allCandidateList, _cardGroup_3.GetCandidateCardGroupList(laiziArray, dividedList, playedCardGroup));
                    break;
                case 4:
                    AddGroupList2List(ref allCandidateList, _cardGroup_31.GetCandidateCardGroupList(laiziArray, dividedList, playedCardGroup));
                    break;
                case 5:
                    AddGroupList2List(ref allCandidateList, _cardGroup_32.GetCandidateCardGroupList(laiziArray, dividedList, playedCardGroup));
                    break;
                case 6:
                    AddGroupList2List(ref allCandidateList, _cardGroup_411.GetCandidateCardGroupList(laiziArray, dividedList, playedCardGroup));
                    break;
                case 8:
                    AddGroupList2List(ref allCandidateList, _cardGroup_44.GetCandidateCardGroupList(laiziArray, dividedList, playedCardGroup));
                    AddGroupList2List(ref allCandidateList, _cardGroup_3311.GetCandidateCardGroupList(laiziArray, rebuildArray, playedCardGroup)); //飞机带翅膀
                    AddGroupList2List(ref allCandidateList, _cardGroup_422.GetCandidateCardGroupList(laiziArray, dividedList, playedCardGroup));
                    break;
                case 10:
                    AddGroupList2List(ref allCandidateList, _cardGroup_3322.GetCandidateCardGroupList(laiziArray, rebuildArray, playedCardGroup)); //飞机带翅膀
                    break;
                case 12:
                    AddGroupList2List(ref allCandidateList, _cardGroup_444.GetCandidateCardGroupList(laiziArray, dividedList, playedCardGroup));
                    AddGroupList2List(ref allCandidateList, _cardGroup_333111.GetCandidateCardGroupList(laiziArray, rebuildArray, playedCardGroup)); //飞机带翅膀
                    break;
                case 15:
                    AddGroupList2List(ref allCandidateList, _cardGroup_333222.GetCandidateCardGroupList(laiziArray, rebuildArray, playedCardGroup)); //飞机带翅膀
                    break;
                case 16:
                    AddGroupList2List(ref allCandidateList, _cardGroup_4444.GetCandidateCardGroupList(laiziArray, dividedList, playedCardGroup));
                    AddGroupList2List(ref allCandidateList, _cardGroup_33331111.GetCandidateCardGroupList(laiziArray, rebuildArray, playedCardGroup)); //飞机带翅膀
                    break;
                case 20:
                    AddGroupList2List(ref allCandidateList, _cardGroup_44444.GetCandidateCardGroupList(laiziArray, dividedList, playedCardGroup));
                    AddGroupList2List(ref allCandidateList, _cardGroup_33332222.GetCandidateCardGroupList(laiziArray, rebuildArray, playedCardGroup)); //飞机带翅膀
                    AddGroupList2List(ref allCandidateList, _cardGroup_3333311111.GetCandidateCardGroupList(laiziArray, rebuildArray, playedCardGroup)); //飞机带翅膀
                    break;
            }

            return allCandidateList;
        }

        /// <summary>
        /// Re-derives the groups for the given server numbers with no played cards. It returns the
        /// cards of the first candidate whose server type, as mapped by TableManager, equals
        /// outCardType, in that candidate's order. If there is no candidate, or none maps to
        /// outCardType, the input list is returned unchanged.
        /// </summary>
        public static List<int> GetFixOutCardsList(List<int> outsortcards, int outCardType)
        {
            List<CardInfoGo> cardinfolist = CardCommonGo.ConvertServerNumList2CardInfoList(outsortcards);
            List<CardGroupGo> cardgrouplist = GetAllValidCardGroupList(cardinfolist, null, 0);
            if (cardgrouplist == null || cardgrouplist.Count == 0)
            {
                return outsortcards;
            }

            CardGroupGo cardGroup = cardgrouplist[0];
            if (cardgrouplist.Count > 1)
            {
                for (int i = 0; i < cardgrouplist.Count; i++)
                {
                    CardGroupGo temp = cardgrouplist[i];
                    if (MonoSingleton<TableManager>.Instance.GetServerTypeFromCardGroupType(temp.GroupType) == outCardType)
                    {
                        cardGroup = temp; 
                        break;
                    }
                }
            }

            // This check also covers the single-candidate case, which skips the loop, and the case
            // where the loop found no match and cardGroup is still the first candidate.
            if (MonoSingleton<TableManager>.Instance.GetServerTypeFromCardGroupType(cardGroup.GroupType) != outCardType)
            {
                return outsortcards;
            }

            List<int> new_server_num_list = new List<int>();
            for (int i = 0; i < cardGroup.CardList.Count; i++)
            {
                new_server_num_list.Add(cardGroup.CardList[i].ServerNum);
            }

            return new_server_num_list;
        }
        /// <summary>
        /// 添加cardGroupList到allCandidateList
        /// </summary>
        /// <param name="allCandidateList">手里的所有牌生成的牌组列表</param>
        /// <param name="groupList">新生成的牌组列表</param>
        private static void AddGroupList2List(ref List<CardGroupGo> allCandidateList, List<CardGroupGo> groupList)
        {
            // Null or empty lists are ignored; the target is passed by ref so it can be created
            // when null.
            if (groupList != null && groupList.Count > 0)
            {
                if (allCandidateList == null)
                {
                    allCandidateList = new List<CardGroupGo>();
                }

                allCandidateList.AddRange(groupList);
            }
        }
    }
}
