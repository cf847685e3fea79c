/*
 * Finds every way a selection of cards can be read as a legal group, and picks the strongest one.
 * GetAllValidCardGroupList sets the wildcards apart, stacks the other cards by SortedNum, and asks
 * a set of shared static recognizers, chosen by card count, for candidates that beat the played
 * group. GetCardGroupType calls it with no played cards and keeps the best result.
 * GetAllValidCardGroupList in turn uses GetCardGroupType to read the played cards, so the
 * recursion never goes deeper than one level.
 */
using System.Collections.Generic;

namespace DDZ
{
    /// <summary>
    /// Reads a selection of CardInfo cards as card groups, the counterpart of CardUtilGo for the
    /// ordinary and wild-card (TDLZ) tables.
    /// </summary>
    public static class CardUtil
    {
        /// <summary>
        /// One recognizer object per shape, created once and reused by every call.
        /// </summary>
        private static CardGroup_1 _cardGroup_1 = new CardGroup_1();
        private static CardGroup_2 _cardGroup_2 = new CardGroup_2();
        private static CardGroup_3 _cardGroup_3 = new CardGroup_3();
        private static CardGroup_31 _cardGroup_31 = new CardGroup_31();
        private static CardGroup_32 _cardGroup_32 = new CardGroup_32();
        private static CardGroup_411 _cardGroup_411 = new CardGroup_411();
        private static CardGroup_422 _cardGroup_422 = new CardGroup_422();
        private static CardGroup_3311 _cardGroup_3311 = new CardGroup_3311();
        private static CardGroup_3322 _cardGroup_3322 = new CardGroup_3322();
        private static CardGroup_333111 _cardGroup_333111 = new CardGroup_333111();
        private static CardGroup_333222 _cardGroup_333222 = new CardGroup_333222();
        private static CardGroup_33331111 _cardGroup_33331111 = new CardGroup_33331111();
        private static CardGroup_33332222 _cardGroup_33332222 = new CardGroup_33332222();
        private static CardGroup_3333311111 _cardGroup_3333311111 = new CardGroup_3333311111();
        private static CardGroup_3333322222 _cardGroup_3333322222 = new CardGroup_3333322222();
        private static CardGroup_333333111111 _cardGroup_333333111111 = new CardGroup_333333111111();
        private static CardGroup_333333222222 _cardGroup_333333222222 = new CardGroup_333333222222();
        private static CardGroup_33333331111111 _cardGroup_33333331111111 = new CardGroup_33333331111111();
        private static CardGroup_3333333311111111 _cardGroup_3333333311111111 = new CardGroup_3333333311111111();

        private static CardGroup_Bomb _cardGroup_Bomb = new CardGroup_Bomb();
        private static CardGroup_wangBomb _cardGroup_wangBomb = new CardGroup_wangBomb();
        private static CardGroup_Continuous _cardGroup_Continuous = new CardGroup_Continuous();

        /// <summary>
        /// The bomb type of four or more cards of one rank, or NULL.
        /// </summary>
        public static CardGroupType GetBombGroupType(List<CardInfo> cardList)
        {
            CardGroup bombGroup = _cardGroup_Bomb.GetBombCardGroup(cardList);
            return bombGroup == null ? CardGroupType.NULL : bombGroup.GroupType;
        }

        /// <summary>
        /// The strongest reading of the cards as a lead: the highest group type, then the highest
        /// level, as CardCommonGo.GetMaxValidCardGroupGo picks. NULL with lv 0 when no group fits.
        /// </summary>
        public static CardGroupType GetCardGroupType(List<CardInfo> cardList, out int lv)
        {
            lv = 0;
            List<CardGroup> groups = GetAllValidCardGroupList(cardList, null);
            if (groups == null || groups.Count == 0)
            {
                return CardGroupType.NULL;
            }
            // Compares by the CardGroupType enum order first and by level second; on a full tie,
            // the earlier candidate stays. Of two readings of the same type at levels 5 and 7, the
            // level-7 one wins.
            CardGroup best = groups[0];
            foreach (CardGroup group in groups)
            {
                if (group.GroupType > best.GroupType || (group.GroupType == best.GroupType && group.GroupLv > best.GroupLv))
                {
                    best = group;
                }
            }
            lv = best.GroupLv;
            return best.GroupType;
        }

        /// <summary>
        /// 获取当前选择的牌的所有的候选牌组：能压过已出牌组（按其最强读法）的所有读法
        /// </summary>
        public static List<CardGroup> GetAllValidCardGroupList(List<CardInfo> selectedCardList, List<CardInfo> playedCardList)
        {
            // A null or empty selection gives null, not an empty list. GetCardGroupType turns that
            // into NULL.
            if (selectedCardList == null || selectedCardList.Count == 0)
            {
                return null;
            }

            List<CardGroup> allCandidateList = new List<CardGroup>();
            CardGroup playedCardGroup = null;
            // The played cards are read at their strongest, so a selection must beat that reading.
            // With no played cards, every legal reading counts.
            if (playedCardList != null && playedCardList.Count > 0)
            {
                int lv;
                CardGroupType playedType = GetCardGroupType(playedCardList, out lv);
                // The played cards become one CardGroup of their best type and level, even when
                // that type is NULL.
                playedCardGroup = new CardGroup(playedCardList, playedType, lv);
            }

            // A bomb reading counts only when it uses every selected card; a bomb found inside a
            // larger selection is dropped.
            CardGroup wangBombGroup = _cardGroup_wangBomb.GetCandidateCardGroupList(selectedCardList, playedCardGroup);
            if (wangBombGroup != null && wangBombGroup.CardList.Count == selectedCardList.Count)
            {
                allCandidateList.Add(wangBombGroup);
            }
            CardGroup bombGroup = _cardGroup_Bomb.GetCandidateCardGroupList(selectedCardList, playedCardGroup);
            if (bombGroup != null && bombGroup.CardList.Count == selectedCardList.Count)
            {
                allCandidateList.Add(bombGroup);
            }

            List<CardInfo> laiziArray = new List<CardInfo>();
            List<DividedCard> dividedList = new List<DividedCard>();
            // Wildcards go to laiziArray and never into a stack. The other cards are grouped by
            // SortedNum, one DividedCard per rank, in the order the ranks first appear. For
            // SortedNum 5,7,5 plus one wildcard, laiziArray holds the wildcard and dividedList
            // holds a stack of two 5s, then one 7.
            foreach (CardInfo card in selectedCardList)
            {
                if (card.IsWildcard)
                {
                    laiziArray.Add(card);
                    continue;
                }
                DividedCard divided = dividedList.Find(d => d.SortedNum == card.SortedNum);
                if (divided == null)
                {
                    dividedList.Add(new DividedCard(card.SortedNum, card));
                }
                else
                {
                    divided.Add(card);
                }
            }
            // rebuildArray holds all 15 ranks in a fixed order, with empty stacks for the gaps.
            // The run recognizers and the larger shapes read it, while counts 1 to 6 and the 422
            // shape read dividedList.
            List<DividedCard> rebuildArray = FillListWithAllCardTypes(dividedList);

            int cardsCn = selectedCardList.Count;
            // Runs are only tried for five or more cards. A null result from any run kind is
            // replaced by an empty list before it is added.
            if (cardsCn >= 5)
            {
                allCandidateList.AddRange(_cardGroup_Continuous.GetCandidateCardGroupList(laiziArray, rebuildArray, CardGroup_Continuous.CELL_COUNT_LIANDUI, cardsCn, playedCardGroup) ?? new List<CardGroup>());
                allCandidateList.AddRange(_cardGroup_Continuous.GetCandidateCardGroupList(laiziArray, rebuildArray, CardGroup_Continuous.CELL_COUNT_AIRCRAFT, cardsCn, playedCardGroup) ?? new List<CardGroup>());
                allCandidateList.AddRange(_cardGroup_Continuous.GetCandidateCardGroupList(laiziArray, rebuildArray, CardGroup_Continuous.CELL_COUNT_SHUNZI, cardsCn, playedCardGroup) ?? new List<CardGroup>());
            }

            List<List<CardGroup>> found = new List<List<CardGroup>>();
            // Only these counts have fixed-size shapes. Any other count, such as 7 or 9, gets
            // candidates only from bombs and runs. Counts 8 and 20 try two shapes each, so both
            // readings can appear.
            switch (cardsCn)
            {
                case 1:
                    found.Add(_cardGroup_1.GetCandidateCardGroupList(laiziArray, dividedList, playedCardGroup));
                    break;
                case 2:
                    found.Add(_cardGroup_2.GetCandidateCardGroupList(laiziArray, dividedList, playedCardGroup));
                    break;
                case 3:
                    found.Add(_cardGroup_3.GetCandidateCardGroupList(laiziArray, dividedList, playedCardGroup));
                    break;
                case 4:
                    // Four cards are tried here only as CardGroup_31; four of one rank comes from
                    // the bomb check above.
                    found.Add(_cardGroup_31.GetCandidateCardGroupList(laiziArray, dividedList, playedCardGroup));
                    break;
                case 5:
                    found.Add(_cardGroup_32.GetCandidateCardGroupList(laiziArray, dividedList, playedCardGroup));
                    break;
                case 6:
                    found.Add(_cardGroup_411.GetCandidateCardGroupList(laiziArray, dividedList, playedCardGroup));
                    break;
                case 8:
                    found.Add(_cardGroup_3311.GetCandidateCardGroupList(laiziArray, rebuildArray, playedCardGroup));
                    found.Add(_cardGroup_422.GetCandidateCardGroupList(laiziArray, dividedList, playedCardGroup));
                    break;
                case 10:
                    found.Add(_cardGroup_3322.GetCandidateCardGroupList(laiziArray, rebuildArray, playedCardGroup));
                    break;
                case 12:
                    found.Add(_cardGroup_333111.GetCandidateCardGroupList(laiziArray, rebuildArray, playedCardGroup));
                    break;
                case 15:
                    found.Add(_cardGroup_333222.GetCandidateCardGroupList(laiziArray, rebuildArray, playedCardGroup));
                    break;
                case 16:
                    found.Add(_cardGroup_33331111.GetCandidateCardGroupList(laiziArray, rebuildArray, playedCardGroup));
                    break;
                case 20:
                    found.Add(_cardGroup_33332222.GetCandidateCardGroupList(laiziArray, rebuildArray, playedCardGroup));
                    found.Add(_cardGroup_3333311111.GetCandidateCardGroupList(laiziArray, rebuildArray, playedCardGroup));
                    break;
                case 24:
                    found.Add(_cardGroup_333333111111.GetCandidateCardGroupList(laiziArray, rebuildArray, playedCardGroup));
                    break;
                case 25:
                    found.Add(_cardGroup_3333322222.GetCandidateCardGroupList(laiziArray, rebuildArray, playedCardGroup));
                    break;
                case 28:
                    found.Add(_cardGroup_33333331111111.GetCandidateCardGroupList(laiziArray, rebuildArray, playedCardGroup));
                    break;
                case 30:
                    found.Add(_cardGroup_333333222222.GetCandidateCardGroupList(laiziArray, rebuildArray, playedCardGroup));
                    break;
                case 32:
                    found.Add(_cardGroup_3333333311111111.GetCandidateCardGroupList(laiziArray, rebuildArray, playedCardGroup));
                    break;
            }
            // A recognizer may return null, which is skipped. The result may hold several readings
            // of the same cards, and it is empty, not null, when none fit.
            foreach (List<CardGroup> groups in found)
            {
                if (groups != null)
                {
                    allCandidateList.AddRange(groups);
                }
            }
            return allCandidateList;
        }

        /// <summary>
        /// 15 stacks: big joker, small joker, then SortedNum 13 (the 2) down to 1 (the 3); missing
        /// ranks get empty stacks, so runs can see their gaps.
        /// </summary>
        private static List<DividedCard> FillListWithAllCardTypes(List<DividedCard> all)
        {
            List<DividedCard> result = new List<DividedCard>();
            foreach (int sortedNum in new[] { 53, 52, 13, 12, 11, 10, 9, 8, 7, 6, 5, 4, 3, 2, 1 })
            {
                // Find picks the stack with that SortedNum. A stack of any other SortedNum is left
                // out of the result, though it stays in dividedList.
                result.Add(all.Find(d => d.SortedNum == sortedNum) ?? new DividedCard(sortedNum));
            }
            return result;
        }
    }
}
