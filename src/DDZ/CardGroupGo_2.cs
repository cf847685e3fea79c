/*
 * Builds pair (DOUBLE_CARD) candidates from a selection split into wildcards and divided entries.
 * GetCandidateCardGroupList checks CanPlay, then dispatches on the wildcard count to one of three
 * builders. Each builder computes a level from a SortedNum and drops the pair unless it beats the
 * played group. Any wildcards are renumbered through WildcardNumChange2DestNum before grouping.
 */
using System.Collections.Generic;
using CardGroupTypeGo = DDZ.CardGroupTypeGo;

namespace DDZ
{
    public class CardGroupGo_2 : CardGroupGo_Base
    {
        public List<CardGroupGo> GetCandidateCardGroupList(List<CardInfoGo> laiziList
                                                    , List<DividedCardGo> dividedList
                                                    , CardGroupGo playedCardGroup)
        {
            if (!CanPlay(playedCardGroup, CardGroupTypeGo.DOUBLE_CARD))
            {
                return null;
            }
            List<CardGroupGo> listCardGroup = null;

            // Only 0, 1 or 2 wildcards are handled; any other count leaves the result null.
            switch (laiziList.Count)
            {
                case 0:
                    AddGroup2List(ref listCardGroup, TryGetValid2_WildcardCount0(dividedList, playedCardGroup), false);
                    break;
                case 1:
                    AddGroup2List(ref listCardGroup, TryGetValid2_WildcardCount1(laiziList, dividedList, playedCardGroup), false);
                    break;
                case 2:
                    AddGroupList2List(ref listCardGroup, TryGetValid2_TotalWild(laiziList, dividedList, playedCardGroup));
                    break;
            }
            return listCardGroup;            
        }

        /// <summary>
        /// Uses the entry FindDividedCardByCount returns for count 2. Its level is SortedNum minus
        /// one, e.g. SortedNum 8 gives level 7, which must beat the played group.
        /// </summary>
        private CardGroupGo TryGetValid2_WildcardCount0(List<DividedCardGo> dividedList, CardGroupGo playedCardGroup)
        {
            DividedCardGo ddTarget0 = null;
            List<DividedCardGo> leftCardsList;

            ddTarget0 = FindDividedCardByCount(dividedList, 2, out leftCardsList);

            if (ddTarget0 != null)
            {
                int cardLv = CardCommonGo.GetCardLvBySortedNum(ddTarget0.SortedNum);
                if (!IsBiggerThanPlayedCards(cardLv, playedCardGroup))
                {
                    return null;
                }
                List<CardInfoGo> listCardInfoGo = new List<CardInfoGo>();
                listCardInfoGo.AddRange(ddTarget0.CardList);

                return new CardGroupGo(listCardInfoGo, CardGroupTypeGo.DOUBLE_CARD, cardLv);
            }
            return null;
        }

        //匹配1个癞子牌
        private CardGroupGo TryGetValid2_WildcardCount1(List<CardInfoGo> laiziList, List<DividedCardGo> dividedList, CardGroupGo playedCardGroup)
        {
            // Needs exactly one divided entry besides the wildcard. The wildcard takes that
            // entry's SortedNum, and the group level comes from the entry.
            if (laiziList.Count == 1 && dividedList.Count == 1)
            {
                //老“对子”等于目标“对子”，其实等于把癞子牌转换为老“对子”的牌
                DividedCardGo targetDivide = dividedList[0];
                int cardLv = CardCommonGo.GetCardLvBySortedNum(targetDivide.SortedNum);

                if (!IsBiggerThanPlayedCards(cardLv, playedCardGroup))
                {
                    return null;
                }
                //只需要把目标癞子牌转换为老对子的牌
                List<CardInfoGo> listL_O = CopyCardInfoGoList(laiziList);
                List<CardInfoGo> listCardInfoGo = new List<CardInfoGo>();

                // The entry's cards come first, then the renumbered wildcard.
                listCardInfoGo.AddRange(targetDivide.CardList);
                listL_O[0].WildcardNumChange2DestNum(targetDivide.SortedNum);
                listCardInfoGo.AddRange(listL_O);

                return new CardGroupGo(listCardInfoGo, CardGroupTypeGo.DOUBLE_CARD, cardLv);
            }
            return null;
        }

        //匹配统配牌的情况
        private List<CardGroupGo> TryGetValid2_TotalWild(List<CardInfoGo> laiziList, List<DividedCardGo> dividedList, CardGroupGo playedCardGroup)
        {
            List<CardGroupGo> listCardGroup = new List<CardGroupGo>();

            List<CardInfoGo> listL_W = CopyCardInfoGoList(laiziList);
            // Ascending SortedNum order fixes which wildcard lands in which slot; both then get
            // SortedNum 13, which is level 12.
            listL_W.Sort(delegate (CardInfoGo a, CardInfoGo b)
            {
                return a.SortedNum - b.SortedNum;
            });
            List<CardInfoGo> listCardInfoGo = new List<CardInfoGo>();

            int cardLv = CardCommonGo.GetCardLvBySortedNum(13);
            // Only one pair is tried, at level 12; if that level can't beat the played group there
            // is no candidate.
            if (IsBiggerThanPlayedCards(cardLv, playedCardGroup))
            {
                listL_W[0].WildcardNumChange2DestNum(13);
                listL_W[1].WildcardNumChange2DestNum(13);

                listCardInfoGo.AddRange(listL_W);
                listCardGroup.Add(new CardGroupGo(listCardInfoGo, CardGroupTypeGo.DOUBLE_CARD, cardLv));
            }
            // An empty list becomes null, the same no-result value the single-group builders give.
            if (listCardGroup.Count > 0)
            {
                return listCardGroup;
            }
            return null;
        }
    }
}
