using System.Collections.Generic;

namespace DDZ
{
    /// <summary>
    /// Static helpers for CardInfo and EggCardInfo lists: server number conversion and display
    /// order, the counterpart of CardCommonGo for the ordinary and egg tables.
    /// </summary>
    public class CardCommon
    {
        //经典玩法出牌类型（服务端牌型编号）
        public const int DDZ_POKER_OUT_TYPE_NONE = 0;
        public const int DDZ_POKER_OUT_TYPE_SINGLE = 1;
        public const int DDZ_POKER_OUT_TYPE_THREE_BELT = 4;
        public const int DDZ_POKER_OUT_TYPE_THREE_DOUBLE_BELT = 5;
        public const int DDZ_POKER_OUT_TYPE_FOUR_BELT_SINGLE = 11;
        public const int DDZ_POKER_OUT_TYPE_FOUR_BELT_PAIRS = 12;
        public const int DDZ_POKER_OUT_TYPE_BOMB = 13;
        //普通炸弹
        public const int DDZ_POKER_BOMB_TYPE_NORMAL = 1;

        public enum COMBOTYPE
        {
            COMBO_BOMB = 1,
        }

        public static List<int> ConvertCardInfoList2SeverNumList(List<CardInfo> listCardInfos)
        {
            List<int> result = new List<int>();
            for (int i = 0; i < listCardInfos.Count; ++i)
            {
                result.Add(listCardInfos[i].ServerNum);
            }
            return result;
        }

        public static List<int> ConvertEggCardInfoList2ServerNumList(List<EggCardInfo> listCardInfos)
        {
            List<int> result = new List<int>();
            for (int i = 0; i < listCardInfos.Count; ++i)
            {
                result.Add(listCardInfos[i].ServerNum);
            }
            return result;
        }

        /// <summary>
        /// A null input gives an empty list.
        /// </summary>
        public static List<CardInfo> ConvertServerNumList2CardInfoList(List<int> cardList)
        {
            List<CardInfo> result = new List<CardInfo>();
            if (cardList == null)
            {
                return result;
            }
            for (int i = 0; i < cardList.Count; ++i)
            {
                result.Add(new CardInfo(cardList[i]));
            }
            return result;
        }

        /// <summary>
        /// Sorts the list in place, higher SortedNum first, and returns it. In hand order the
        /// wildcards come first.
        /// </summary>
        public static List<CardInfo> GetCardListSorted(List<CardInfo> cardList, bool isHandCard = false)
        {
            if (cardList == null)
            {
                CommonTools.StackLog(CATEGORY.MAIN, "CardCommon::GetCardListSorted(CardInfo) ERROR, srcCardList is null. Now return new List<CardInfo>()");
                return new List<CardInfo>();
            }
            int len = cardList.Count;
            for (int i = 0; i < len; ++i)
            {
                for (int j = 0; j < len - i - 1; ++j)
                {
                    bool keep = isHandCard ? CompareInHandCards(cardList[j], cardList[j + 1]) : CompareCards(cardList[j], cardList[j + 1]);
                    if (!keep)
                    {
                        CardInfo cardTmp = cardList[j + 1];
                        cardList[j + 1] = cardList[j];
                        cardList[j] = cardTmp;
                    }
                }
            }
            return cardList;
        }

        public static List<CardInfo> GetCardListSorted(List<int> cardList, bool isHandCard = false)
        {
            if (cardList == null)
            {
                CommonTools.StackLog(CATEGORY.MAIN, "CardCommon::GetCardListSorted(int) ERROR, cardList is null.");
                return new List<CardInfo>();
            }
            return GetCardListSorted(ConvertServerNumList2CardInfoList(cardList), isHandCard);
        }

        /// <summary>
        /// 龙王斗：龙牌排在最前，其余同 GetCardListSorted
        /// </summary>
        public static List<CardInfo> GetCardListSortedLong(List<int> cardList, bool isHandCard = false)
        {
            List<CardInfo> result = new List<CardInfo>();
            List<int> others = new List<int>();
            if (cardList == null)
            {
                return result;
            }
            foreach (int num in cardList)
            {
                if (num == DDZLongWangDouCardHelper.CARDKEYLONG)
                {
                    result.Add(new CardInfo(num));
                }
                else
                {
                    others.Add(num);
                }
            }
            result.AddRange(GetCardListSorted(others, isHandCard));
            return result;
        }

        /// <summary>
        /// Moves the kickers of a group behind its core cards, as CardCommonGo.FixedCardListSorted
        /// does for the Go cards.
        /// </summary>
        public static List<CardInfo> FixedCardListSorted(List<CardInfo> srcCardInfo, CardGroupType groupType = CardGroupType.NULL)
        {
            if (srcCardInfo.Count == 4)
            {
                //AABC：单张放到最后
                if ((srcCardInfo[0].SortedNum != srcCardInfo[1].SortedNum) && (srcCardInfo[2].SortedNum == srcCardInfo[3].SortedNum))
                {
                    var card = srcCardInfo[0];
                    srcCardInfo.RemoveAt(0);
                    srcCardInfo.Add(card);
                }
            }
            else if (srcCardInfo.Count == 5)
            {
                //AABBB：前面的对子放到最后
                if ((srcCardInfo[0].SortedNum == srcCardInfo[1].SortedNum) &&
                    (srcCardInfo[2].SortedNum == srcCardInfo[3].SortedNum) &&
                    (srcCardInfo[0].SortedNum != srcCardInfo[2].SortedNum))
                {
                    var card0 = srcCardInfo[0];
                    var card1 = srcCardInfo[1];
                    srcCardInfo.RemoveRange(0, 2);
                    srcCardInfo.Add(card0);
                    srcCardInfo.Add(card1);
                }
            }
            return srcCardInfo;
        }

        private static bool CompareCards(CardInfo ci1, CardInfo ci2)
        {
            if (ci1.SortedNum != ci2.SortedNum)
            {
                return ci1.SortedNum > ci2.SortedNum;
            }
            if (ci1.Colour == 9 && ci2.Colour != 9)
            {
                return false;
            }
            if (ci2.Colour == 9)
            {
                return true;
            }
            return ci1.Colour > ci2.Colour;
        }

        private static bool CompareInHandCards(CardInfo c1, CardInfo c2)
        {
            if (c1.IsWildcard != c2.IsWildcard)
            {
                return c1.IsWildcard;
            }
            if (c1.SortedNum != c2.SortedNum)
            {
                return c1.SortedNum > c2.SortedNum;
            }
            return c1.Colour > c2.Colour;
        }

        /// <summary>
        /// Higher SortedNum first, then higher colour.
        /// </summary>
        public static List<EggCardInfo> GetEggCardListSorted(List<EggCardInfo> cardList)
        {
            cardList.Sort((a, b) => a.SortedNum != b.SortedNum ? b.SortedNum.CompareTo(a.SortedNum) : b.Colour.CompareTo(a.Colour));
            return cardList;
        }

        /// <summary>
        /// A run from high to low; when it holds both A and 2 the A counts as the lowest card, so
        /// A2345 reads 5432A.
        /// </summary>
        public static List<EggCardInfo> GetEggCardShunziListSorted(List<EggCardInfo> cardList)
        {
            bool aIsLow = cardList.Exists(c => c.SortedNum == EggCardInfo.SORTNUM_A) && cardList.Exists(c => c.SortedNum == EggCardInfo.SORTNUM_2);
            cardList.Sort((a, b) => ShunziRank(b, aIsLow).CompareTo(ShunziRank(a, aIsLow)));
            return cardList;
        }

        private static int ShunziRank(EggCardInfo card, bool aIsLow)
        {
            return aIsLow && card.SortedNum == EggCardInfo.SORTNUM_A ? 0 : card.SortedNum;
        }

        public static int GetCardLvBySortedNum(int sortedNum)
        {
            return sortedNum - 1;
        }

        public static int GetSortedNumByCardLv(int lv)
        {
            return lv + 1;
        }
    }
}
