/*
 * Recognises bombs, meaning four or more cards of one value with wildcards allowed, and ranks
 * them. GetCandidateCardGroupList checks a player's selection, letting wildcards fill in, and
 * compares it against the played group. GetBombCardGroup accepts only cards whose sorted values
 * are all equal and does no comparison. Both pass the agreed value to
 * TransferCardList2BombCardGroup, which converts copies of the wildcards to that value, picks the
 * bomb kind and computes the level.
 */
using System;
using System.Collections.Generic;


namespace DDZ
{
    /// <summary>
    /// 炸弹 牌型判断
    /// </summary>
    public class CardGroup_Bomb : CardGroup_Base
    {
        public CardGroup GetCandidateCardGroupList(List<CardInfo> selectCardList, CardGroup playedCardGroup)
        {
            if (selectCardList == null || selectCardList.Count < 4)
            {
                return null;
            }
            // 基本判断
            if (!MaybeBomb(selectCardList.Count)) return null;

            // 找第一个普通牌的数
            int normalSortedNum = selectCardList[0].SortedNum;
            // Any joker rejects the selection, and every non-wildcard must share its sorted value
            // with every other non-wildcard. normalSortedNum ends as the last non-wildcard's
            // value, or stays the first card's value when all cards are wildcards.
            for (int i = 0; i < selectCardList.Count; i++)
            {
                CardInfo card = selectCardList[i];
                if (GameCommon.IsJoker(card.ServerNum))
                {
                    return null;
                }
                if (!card.IsWildcard)
                {
                    normalSortedNum = card.SortedNum;
                    for (int j = 0; j < selectCardList.Count; j++)
                    {
                        CardInfo cardInfo = selectCardList[j];
                        if (i != j && !cardInfo.IsWildcard && card.SortedNum != cardInfo.SortedNum)
                        {
                            return null;
                        }
                    }
                }
            }

            return TransferCardList2BombCardGroup(selectCardList, normalSortedNum, playedCardGroup);
        }

        private bool MaybeBomb(int count)
        {
            if (count < 4)
            {
                return false;
            }

            return true;
        }

        public CardGroup GetBombCardGroup(List<CardInfo> srcCardList)
        {
            if (srcCardList == null || srcCardList.Count < 4) return null;
            // 基本判断
            if (!MaybeBomb(srcCardList.Count)) return null;

            // 找第一个普通牌的数
            int normalSortedNum = srcCardList[0].SortedNum;
            // Wildcards are compared by their own sorted values here, so a selection mixing values
            // fails.
            for (int i = 0; i < srcCardList.Count; i++)
            {
                CardInfo card = srcCardList[i];
                normalSortedNum = card.SortedNum;
                for (int j = 0; j < srcCardList.Count; j++)
                {
                    CardInfo cardInfo = srcCardList[j];
                    if (i != j && card.SortedNum != cardInfo.SortedNum)
                    {
                        return null;
                    }
                }
            }
            return TransferCardList2BombCardGroup(srcCardList, normalSortedNum);
        }


        /// <summary>
        /// 转换为CardGroup
        /// 根据选择的CardList 转换为CardGroup
        /// </summary>
        private CardGroup TransferCardList2BombCardGroup(List<CardInfo> srcCardList, int srcSortedNum, CardGroup playedCardGroup = null)
        {
            List<CardInfo> resultList = new List<CardInfo>();
            CardGroupType groupType;
            int groupLv = 0;
            bool isTianWildCardChangeable = false;
            bool isNormalWildCardChangeable = false;
            bool haveNormalCard = false;
            bool haveWildCard = false;
            bool haveChangeLv = false;
            // Works on copies, so converting the wildcards leaves the caller's cards untouched.
            List<CardInfo> changeWildcardList = CopyCardInfoList(srcCardList);
            for (int i = 0; i < changeWildcardList.Count; i++)
            {
                CardInfo card = changeWildcardList[i];
                if (card.IsTianWildcard)
                {
                    isTianWildCardChangeable = true;
                    haveWildCard = true;
                    changeWildcardList[i].WildcardNumChange2DestNum(srcSortedNum);
                }
                if (card.IsNormalWildcard)
                {
                    isNormalWildCardChangeable = true;
                    haveWildCard = true;
                    changeWildcardList[i].WildcardNumChange2DestNum(srcSortedNum);
                }
                if (!card.IsTianWildcard && !card.IsNormalWildcard)
                {
                    haveNormalCard = true;
                    // Only the first natural card sets the base level.
                    if (!haveChangeLv)
                    {
                        haveChangeLv = true;
                        groupLv += GetCardLvBySortedNum(card.SortedNum);
                    }
                }
                resultList.Add(changeWildcardList[i]);
            }
            // Bomb kinds and bonuses: natural cards with wildcards make SOFT_BOMB (+0), natural
            // cards only make HARD_BOMB (+100), wildcards of a single kind make PURE_WILDCARD_BOMB
            // (+300), and both wildcard kinds make WILDCARD_BOMB (+200). Wildcard-only bombs get
            // no base level.
            if (haveNormalCard && haveWildCard)
            {
                groupType = CardGroupType.SOFT_BOMB;
            }
            else if (haveNormalCard && !haveWildCard)
            {
                groupType = CardGroupType.HARD_BOMB;
                groupLv += 100;
            }
            else if ((isTianWildCardChangeable && !isNormalWildCardChangeable) || (!isTianWildCardChangeable && isNormalWildCardChangeable))
            {
                groupType = CardGroupType.PURE_WILDCARD_BOMB;
                groupLv += 300;
            }
            else
            {
                groupType = CardGroupType.WILDCARD_BOMB;
                groupLv += 200;
            }

            // Each card adds 1000. Four natural cards at level L give 4100 + L and a five-card
            // soft bomb at level M gives 5000 + M, so the longer bomb wins whenever level plus
            // bonus stays below 1000.
            int destLv = 1000 * changeWildcardList.Count + groupLv;
            // Must be strictly above the played level; an equal level is rejected.
            if (playedCardGroup != null && destLv <= playedCardGroup.GroupLv)
            {
                return null;
            }
            return new CardGroup(resultList, groupType, destLv);
        }

    }
}
