/*
 * Builds triple (THREE_CARD) candidates from wildcards plus at most one divided entry.
 * GetCandidateCardGroupList checks CanPlay, rejects selections with two or more divided entries,
 * then dispatches on the wildcard count. No wildcards needs a natural triple, one fills a pair,
 * two fill a single card, and three all become SortedNum 13. Each builder derives the level as
 * SortedNum minus one and returns nothing unless that level beats the played group. Two more
 * builders form the highest or the lowest triple from three wildcards alone.
 */
using System.Collections.Generic;
using CardGroupTypeGo = DDZ.CardGroupTypeGo;

namespace DDZ
{
    public class CardGroupGo_3 : CardGroupGo_Base
    {
        public List<CardGroupGo> GetCandidateCardGroupList(List<CardInfoGo> laiziList
                                                        , List<DividedCardGo> dividedList
                                                        , CardGroupGo playedCardGroup)
        {
            if (!CanPlay(playedCardGroup, CardGroupTypeGo.THREE_CARD))
            {
                return null;
            }

            // Two or more divided entries are rejected before any builder runs, so each builder
            // sees zero or one entry.
            if (dividedList.Count >= 2)
            {
                return null;
            }
            List<CardGroupGo> listCardGroup = null;

            // Counts above 3 hit the default and leave the result null.
            switch (laiziList.Count)
            {
                case 0:
                    AddGroup2List(ref listCardGroup, TryGetValid3_WildcardCount0(dividedList, playedCardGroup), false);

                    break;
                case 1:
                    AddGroup2List(ref listCardGroup, TryGetValid3_WildcardCount1(laiziList, dividedList, playedCardGroup), false);

                    break;
                case 2:
                    AddGroup2List(ref listCardGroup, TryGetValid3_WildcardCount2(laiziList, dividedList, playedCardGroup), false);

                    break;
                case 3:
                    AddGroupList2List(ref listCardGroup, TryGetValid3_TotalWild(laiziList, dividedList, playedCardGroup));

                    break;
                default:
                    break;
            }

            return listCardGroup;
        }
        
        private CardGroupGo TryGetValid3_WildcardCount0(List<DividedCardGo> dividedList, CardGroupGo playedCardGroup)
        {
            DividedCardGo ddTarget0 = null;
            List<DividedCardGo> leftCardsList;

            // The entry returned for count 3 is used whole; e.g. SortedNum 6 gives level 5.
            ddTarget0 = FindDividedCardByCount(dividedList, 3, out leftCardsList);

            if (ddTarget0 != null)
            {
                int cardLv = CardCommonGo.GetCardLvBySortedNum(ddTarget0.SortedNum);
                if (!IsBiggerThanPlayedCards(cardLv, playedCardGroup))
                {
                    return null;
                }
                List<CardInfoGo> listCardInfoGo = new List<CardInfoGo>();
                listCardInfoGo.AddRange(ddTarget0.CardList);
                return new CardGroupGo(listCardInfoGo, CardGroupTypeGo.THREE_CARD, cardLv);
            }
            return null;
        }
        
        //匹配1个癞子牌
        private CardGroupGo TryGetValid3_WildcardCount1(List<CardInfoGo> laiziList, List<DividedCardGo> dividedList, CardGroupGo playedCardGroup)
        {
            DividedCardGo ddTarget0 = null;
            List<DividedCardGo> leftCardsList;

            // Looks for an entry of two cards; the single wildcard is renumbered to its SortedNum
            // to complete the triple.
            ddTarget0 = FindDividedCardByCount(dividedList, 2, out leftCardsList);
            if (laiziList.Count == 1 && ddTarget0 != null)
            {
                int cardLv = CardCommonGo.GetCardLvBySortedNum(ddTarget0.SortedNum);

                if (!IsBiggerThanPlayedCards(cardLv, playedCardGroup))
                {
                    return null;
                }
                //只需要把目标癞子牌转换为老对子的牌
                List<CardInfoGo> listL_O = CopyCardInfoGoList(laiziList);
                List<CardInfoGo> listCardInfoGo = new List<CardInfoGo>();

                listCardInfoGo.AddRange(ddTarget0.CardList);
                listL_O[0].WildcardNumChange2DestNum(ddTarget0.SortedNum);
                listCardInfoGo.AddRange(listL_O);

                return new CardGroupGo(listCardInfoGo, CardGroupTypeGo.THREE_CARD, cardLv);
            }
            return null;
        }
        
        // 2个癞子牌
        private CardGroupGo TryGetValid3_WildcardCount2(List<CardInfoGo> laiziList, List<DividedCardGo> dividedList, CardGroupGo playedCardGroup)
        {
            // Two wildcards need the lone entry to hold exactly one card, whose SortedNum both
            // take. For example, one card with SortedNum 4 plus two wildcards gives three cards at
            // SortedNum 4, level 3.
            if (laiziList.Count == 2 && dividedList.Count == 1 && dividedList[0].CardList.Count == 1)
            {
                DividedCardGo ddTarget0 = dividedList[0];
                int cardLv = CardCommonGo.GetCardLvBySortedNum(ddTarget0.SortedNum);

                if (!IsBiggerThanPlayedCards(cardLv, playedCardGroup))
                {
                    return null;
                }
                //只需要把目标癞子牌转换为老对子的牌
                List<CardInfoGo> listL_O = CopyCardInfoGoList(laiziList);
                List<CardInfoGo> listCardInfoGo = new List<CardInfoGo>();

                // The entry's card leads, followed by the renumbered wildcards.
                listCardInfoGo.AddRange(ddTarget0.CardList);

                for (int i = 0; i < listL_O.Count; ++i)
                {
                    listL_O[i].WildcardNumChange2DestNum(ddTarget0.SortedNum);
                }
                listCardInfoGo.AddRange(listL_O);

                return new CardGroupGo(listCardInfoGo, CardGroupTypeGo.THREE_CARD, cardLv);
            }
            return null;
        }

        //匹配统配牌的情况,两种可能，3个大王或者其他牌型的3个统配
        private List<CardGroupGo> TryGetValid3_TotalWild(List<CardInfoGo> laiziList, List<DividedCardGo> dividedList, CardGroupGo playedCardGroup)
        {
            // Only wildcards may be present; any divided entry means no all-wildcard triple.
            if (dividedList.Count != 0)
            {
                return null;
            }
            List<CardGroupGo> listCardGroup = new List<CardGroupGo>();
            //王牼三带任何牌，由后面的统配大小判断
            List<CardInfoGo> listL_W = CopyCardInfoGoList(laiziList);
            // The cards are sorted ascending before all three get SortedNum 13, so the group level
            // is 12.
            listL_W.Sort(delegate (CardInfoGo a, CardInfoGo b)
            {
                return a.SortedNum - b.SortedNum;
            });
            List<CardInfoGo> listCardInfoGo = new List<CardInfoGo>();

            int cardLv = CardCommonGo.GetCardLvBySortedNum(13);
            if (IsBiggerThanPlayedCards(cardLv, playedCardGroup))
            {
                listL_W[0].WildcardNumChange2DestNum(13);
                listL_W[1].WildcardNumChange2DestNum(13);
                listL_W[2].WildcardNumChange2DestNum(13);
                
                listCardInfoGo.AddRange(listL_W);
                listCardGroup.Add(new CardGroupGo(listCardInfoGo, CardGroupTypeGo.THREE_CARD, cardLv));
            }
            // No candidate means null rather than an empty list.
            if (listCardGroup.Count > 0)
            {
                return listCardGroup;
            }
            return null;
        }
        
        // 统配最大组合，3统配大小王
        private CardGroupGo TryGetValid3_Biggest(List<CardInfoGo> laiziList, List<DividedCardGo> dividedList, CardGroupGo playedCardGroup)
        {
            // Requires a played group; with none it returns null.
            if (playedCardGroup == null)
            {
                return null;
            }

            // Level 12 must beat the played group. If it does and laiziList holds exactly three
            // cards, all three become SortedNum 13.
            int maxCardLv = CardCommonGo.GetCardLvBySortedNum(13);
            if (!IsBiggerThanPlayedCards(maxCardLv, playedCardGroup))
            {
                return null;
            }
            List<CardInfoGo> listL_W = CopyCardInfoGoList(laiziList);
            //统配组合最大炸弹（不拆分癞子牌）
            if (3 == laiziList.Count)
            {
                List<CardInfoGo> listCardInfoGo = new List<CardInfoGo>();
                for (int i = 0; i < listL_W.Count; ++i)
                {
                    listL_W[i].WildcardNumChange2DestNum(13);
                }
                listCardInfoGo.AddRange(listL_W);

                return new CardGroupGo(listCardInfoGo, CardGroupTypeGo.THREE_CARD, maxCardLv);
            }
            return null;
        }
        
        // 统配3最小
        private CardGroupGo TryGetValid3_Smallest(List<CardInfoGo> laiziList, List<DividedCardGo> dividedList, CardGroupGo playedCardGroup)
        {
            List<CardInfoGo> listCardInfoGo = new List<CardInfoGo>();
            // Starts from the first wildcard's SortedNum, so laiziList must not be empty even when
            // no group was played.
            int minSmallestLv = laiziList[0].SortedNum;
            if (playedCardGroup != null)
            {
                int maxCardLv = CardCommonGo.GetCardLvBySortedNum(13);
                if (playedCardGroup.GroupLv == maxCardLv)
                {
                    return null;
                }
                // This is the lowest SortedNum above the played group: GroupLv + 1 converted back
                // is GroupLv + 2. Example: played level 5 gives SortedNum 7, which is level 6.
                minSmallestLv = CardCommonGo.GetSortedNumByCardLv(playedCardGroup.GroupLv + 1);

                // A played level of 11 yields SortedNum 13, which this builder refuses, just as it
                // refuses a played level of 12 above.
                if (minSmallestLv == 13)
                {
                    return null;
                }
            }
            if (3 == laiziList.Count)
            {
                List<CardInfoGo> listL_W = CopyCardInfoGoList(laiziList);
                for (int i = 0; i < listL_W.Count; ++i)
                {
                    listL_W[i].WildcardNumChange2DestNum(minSmallestLv);
                }
                listCardInfoGo.AddRange(listL_W);

                // The level is recomputed from the chosen SortedNum, so it is exactly one above
                // the played level when a played group was given.
                return new CardGroupGo(listCardInfoGo, CardGroupTypeGo.THREE_CARD, CardCommonGo.GetCardLvBySortedNum(minSmallestLv));
            }
            return null;
        }
    }
}
