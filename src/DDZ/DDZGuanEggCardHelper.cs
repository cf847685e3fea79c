/*
 * Classifies a set of card server numbers into a card type with a comparison key, decides whether
 * one play beats another, and builds or reorders card groups in which cards equal to fengRenPeiNum
 * fill gaps. Most entry points call DDZGuanEggCardHelperVersion2.GetCardsInfo to get three views:
 * cardkeys (distinct sort values, read as ascending, with key 14 as the bucket the code reads
 * fengRenPei cards from), cardsStat (count per key) and cardsDict (cards per key). They hand all
 * three to the Is* checks, which set keyvalue as the rank. CanSend compares plays that GetCardType
 * has classified, using GetBombType for bombs. The group, send-list and re-sort methods spend a
 * fengRenPei count through the CanFind* and *LackSort helpers, and no state is kept between calls.
 */
using System.Collections.Generic;
namespace DDZ
{
    public class DDZGuanEggCardHelper
    {
        /// <summary>
        /// Bomb ranks. CanSend compares them as plain numbers, so the order here is the strength
        /// order: a TONGHUA bomb (3) beats a five-card bomb (WUXING, 2) but loses to a six-card one
        /// (LIUXING, 4). GetBombTypeByCardsCount maps 4 to 10 cards onto the other non-null values.
        /// </summary>
        public const int BOMB_TYPE_NULL = 0;
        public const int BOMB_TYPE_SIXING = 1;
        public const int BOMB_TYPE_WUXING = 2;
        public const int BOMB_TYPE_TONGHUA = 3;
        public const int BOMB_TYPE_LIUXING = 4;
        public const int BOMB_TYPE_QIXING = 5;
        public const int BOMB_TYPE_BAXING = 6;
        public const int BOMB_TYPE_JIUXING = 7;
        public const int BOMB_TYPE_SHIXING = 8;

        /// <summary>
        /// Card type ids returned by GetCardType. CanSend treats every id from CARD_TYPE_BOMB (13)
        /// upward as a bomb, which takes in KING_BOMB and STRAIGHT_FLUSH. GetSendCardList switches
        /// on the same numbers written as literals, so changing a value here means changing those
        /// cases too.
        /// </summary>
        private const int CARD_TYPE_NULL = 0;
        private const int CARD_TYPE_SINGLE = 1;
        private const int CARD_TYPE_PAIR = 2;
        private const int CARD_TYPE_TRIPLE = 3;
        private const int CARD_TYPE_TRIPLE_WITH_PAIR = 5;
        private const int CARD_TYPE_STRAIGHT = 6;
        private const int CARD_TYPE_PAIR_STRAIGHT = 7;
        private const int CARD_TYPE_TRIPLE_STRAIGHT = 8;
        private const int CARD_TYPE_BOMB = 13;
        private const int CARD_TYPE_KING_BOMB = 14;
        /// <summary>
        /// GetCardType in this class never returns this id, because a same-colour straight comes
        /// back as CARD_TYPE_BOMB. CanSend, GetSendCardList and both re-sort methods still accept
        /// it as input.
        /// </summary>
        private const int CARD_TYPE_STRAIGHT_FLUSH = 15;

        /// <summary>
        /// Entry point taking raw cards. It returns CARD_TYPE_NULL with keyvalue 0 for null or
        /// empty input; otherwise it builds the three key views once and delegates to the overload
        /// below. A nonzero outedCardTypeId narrows hands that fit several types to the type of the
        /// play being answered.
        /// </summary>
        public static int GetCardType(List<int> allcards, int fengRenPeiNum, out int keyvalue, int outedCardTypeId = 0)
        {
            keyvalue = 0;
            if (allcards == null || allcards.Count == 0)
            {
                return CARD_TYPE_NULL;
            }
            Dictionary<int, List<int>> cardsDict;
            Dictionary<int, int> cardsStat;
            List<int> cardkeys;
            // The views must come from one call on the same cards, because the overload indexes
            // cardsStat and cardsDict with cardkeys entries and compares counts against
            // allcards.Count.
            DDZGuanEggCardHelperVersion2.GetCardsInfo(allcards, fengRenPeiNum, out cardsDict, out cardsStat, out cardkeys);
            return GetCardType(cardkeys, cardsStat, cardsDict, allcards, fengRenPeiNum, out keyvalue, outedCardTypeId);
        }
        /// <summary>
        /// Dispatches first on how many distinct keys there are, then on the card count, trying the
        /// Is* checks in a fixed order and returning the first accepted type with keyvalue as its
        /// rank. Where a hand fits several types, outedCardTypeId 0 takes the first match in that
        /// order, and a nonzero id skips matches of any other type. Any shape not matched falls
        /// through to CARD_TYPE_NULL at the end.
        /// </summary>
        public static int GetCardType(List<int> cardkeys, Dictionary<int, int> cardsStat, Dictionary<int, List<int>> cardsDict, List<int> cards, int fengRenPeiNum, out int keyvalue, int outedCardTypeId = 0)
        {
            keyvalue = 0;
            // An empty cardsStat returns before cardkeys is ever indexed.
            if (cardsStat == null || cardsStat.Count == 0)
            {
                return CARD_TYPE_NULL;
            }
            // All cards share one key, so only the count matters: 1 is a single, 2 a pair, 3 a
            // triple, and 4 or more a bomb. For example, cardsStat {7:4} gives CARD_TYPE_BOMB with
            // keyvalue 7.
            if (cardkeys.Count == 1)
            {
                // The dictionary holds exactly one entry here, and every count of 1 or more
                // returns on the first pass.
                foreach (var item in cardsStat)
                {
                    if (item.Value == 1)
                    {
                        keyvalue = item.Key;
                        return CARD_TYPE_SINGLE;
                    }
                    if (item.Value == 2)
                    {
                        keyvalue = item.Key;
                        return CARD_TYPE_PAIR;
                    }
                    if (item.Value == 3)
                    {
                        keyvalue = item.Key;
                        return CARD_TYPE_TRIPLE;
                    }
                    if (item.Value >= 4)
                    {
                        keyvalue = item.Key;
                        return CARD_TYPE_BOMB;
                    }
                }
            }
            else if (cardkeys.Count == 2)
            {
                // Two cards whose higher key is 14 and whose 14 bucket starts with the fengRenPei
                // card: the fengRenPei pairs with the other card, so [7, fengRenPei] becomes a
                // pair with keyvalue 7.
                if (cards.Count == 2 && cardkeys[1] == 14 && cardsDict[cardkeys[1]][0] == fengRenPeiNum)
                {
                    keyvalue = cardkeys[0];
                    return CARD_TYPE_PAIR;
                }
                else if (cards.Count == 3 && cardkeys[1] == 14)
                {
                    // Three cards made of one plain card plus two fengRenPei, or a plain pair plus
                    // one. Only cards equal to fengRenPeiNum are counted in the 14 bucket, so any
                    // other card there does not help form the triple.
                    if ((cardsStat[cardkeys[0]] == 1 && GetFengRenPeiCount(cardsDict[cardkeys[1]], fengRenPeiNum) == 2) ||
                        (cardsStat[cardkeys[0]] == 2 && GetFengRenPeiCount(cardsDict[cardkeys[1]], fengRenPeiNum) == 1))
                    {
                        keyvalue = cardkeys[0];
                        return CARD_TYPE_TRIPLE;
                    }
                }
                else if (cards.Count == 4)
                {
                    if (cardkeys[1] == 14)
                    {
                        // A four-card bomb is either three plain cards plus one fengRenPei, or a
                        // plain pair plus two. keyvalue is the plain value.
                        if ((GetFengRenPeiCount(cardsDict[cardkeys[1]], fengRenPeiNum) == 1 && cardsStat[cardkeys[0]] == 3) ||
                            (GetFengRenPeiCount(cardsDict[cardkeys[1]], fengRenPeiNum) == 2 && cardsStat[cardkeys[0]] == 2))
                        {
                            keyvalue = cardkeys[0];
                            return CARD_TYPE_BOMB;
                        }
                    }
                    else if (cardkeys[1] == (int)CardAttribute.LITTLE_JOKER_16 && cardkeys[0] == (int)CardAttribute.BIG_JOKER_15 &&
                      cardsStat[cardkeys[1]] == 2 && cardsStat[cardkeys[0]] == 2)
                    {
                        keyvalue = cardkeys[0];
                        return CARD_TYPE_KING_BOMB;
                    }
                }
                else if (cards.Count == 5)
                {
                    // Five cards on two keys: triple-with-pair is checked first, so a shape that
                    // reads both ways keeps that reading. Trace: four 9s plus one fengRenPei give
                    // cardsStat {9:4, 14:1}. IsSanDaiDui finds no 3/2 or 1/4 split that fits, so
                    // the bomb test below returns CARD_TYPE_BOMB with keyvalue 9.
                    if (IsSanDaiDui(cardkeys, cardsStat, cardsDict, cards, fengRenPeiNum, out keyvalue))
                    {
                        return CARD_TYPE_TRIPLE_WITH_PAIR;
                    }
                    // Jokers cannot be part of a fengRenPei bomb, so the higher key must not be 15
                    // or 16. The fengRenPei count is then taken over the whole hand.
                    if (cardkeys[1] != (int)CardAttribute.LITTLE_JOKER_16 && cardkeys[1] != (int)CardAttribute.BIG_JOKER_15)
                    {
                        if ((GetFengRenPeiCount(cards, fengRenPeiNum) == 1 && cardsStat[cardkeys[1]] == 1 && cardsStat[cardkeys[0]] == 4) ||
                            (GetFengRenPeiCount(cards, fengRenPeiNum) == 2 && cardsStat[cardkeys[1]] == 2 && cardsStat[cardkeys[0]] == 3)
                           )
                        {
                            keyvalue = cardkeys[0];
                            return CARD_TYPE_BOMB;
                        }
                    }
                }
                else if (cards.Count == 6)
                {
                    // With two keys and six cards, triple straight is tried before pair straight,
                    // the reverse of the three-key branch below. Each check writes keyvalue even
                    // when outedCardTypeId rejects its type, which is why the bomb test sets
                    // keyvalue again itself.
                    if (IsFeijhi0(cardkeys, cardsStat, cardsDict, cards, fengRenPeiNum, out keyvalue))
                    {
                        if (outedCardTypeId == 0 || outedCardTypeId == CARD_TYPE_TRIPLE_STRAIGHT)
                        {
                            return CARD_TYPE_TRIPLE_STRAIGHT;
                        }
                    }
                    if (IsLiandui(cardkeys, cardsStat, cardsDict, cards, fengRenPeiNum, out keyvalue))
                    {
                        if (outedCardTypeId == 0 || outedCardTypeId == CARD_TYPE_PAIR_STRAIGHT)
                        {
                            return CARD_TYPE_PAIR_STRAIGHT;
                        }
                    }
                    if (cardkeys[1] != (int)CardAttribute.LITTLE_JOKER_16 && cardkeys[1] != (int)CardAttribute.BIG_JOKER_15)
                    {
                        // A six-card bomb is five plain cards plus one fengRenPei, or four plus
                        // two.
                        if ((GetFengRenPeiCount(cards, fengRenPeiNum) == 1 && cardsStat[cardkeys[1]] == 1 && cardsStat[cardkeys[0]] == 5) ||
                           (GetFengRenPeiCount(cards, fengRenPeiNum) == 2 && cardsStat[cardkeys[1]] == 2 && cardsStat[cardkeys[0]] == 4)
                          )
                        {
                            keyvalue = cardkeys[0];
                            return CARD_TYPE_BOMB;
                        }
                    }
                }
                else if (cards.Count >= 7)
                {
                    // Seven or more cards: one plain value plus a 14 bucket made only of
                    // fengRenPei cards, with the two counts covering every card. Seven 5s are
                    // already caught by the single-key branch; this branch covers a case such as
                    // five 5s with two fengRenPei, giving keyvalue 5.
                    if (cardkeys[1] == 14 &&
                      GetFengRenPeiCount(cards, fengRenPeiNum) == cardsStat[cardkeys[1]] &&
                      cardsStat[cardkeys[1]] + cardsStat[cardkeys[0]] == cards.Count)
                    {
                        keyvalue = cardkeys[0];
                        return CARD_TYPE_BOMB;
                    }
                }
            }
            else if (cardkeys.Count == 3)
            {
                // Three keys and five cards: triple-with-pair first, then a same-colour straight,
                // then a plain straight. Because the same-colour test accepts any outedCardTypeId
                // up to CARD_TYPE_BOMB, a same-colour run is reported as a bomb even when a
                // straight is being answered.
                if (cards.Count == 5)
                {
                    if (IsSanDaiDui(cardkeys, cardsStat, cardsDict, cards, fengRenPeiNum, out keyvalue))
                    {
                        if (outedCardTypeId == 0 || outedCardTypeId == CARD_TYPE_TRIPLE_WITH_PAIR)
                        {
                            return CARD_TYPE_TRIPLE_WITH_PAIR;
                        }
                    }
                    // A same-colour straight returns CARD_TYPE_BOMB, not CARD_TYPE_STRAIGHT_FLUSH.
                    // GetBombType later tells it apart from a same-value bomb as BOMB_TYPE_TONGHUA
                    // because it has more than two keys.
                    if (IsSameColorShunzi(cardkeys, cardsStat, cardsDict, cards, fengRenPeiNum, out keyvalue))
                    {
                        if (outedCardTypeId == 0 || outedCardTypeId <= CARD_TYPE_BOMB)
                        {
                            return CARD_TYPE_BOMB;
                        }
                    }
                    if (IsShunzi(cardkeys, cardsStat, cardsDict, cards, fengRenPeiNum, out keyvalue))
                    {
                        if (outedCardTypeId == 0 || outedCardTypeId == CARD_TYPE_STRAIGHT)
                        {
                            return CARD_TYPE_STRAIGHT;
                        }
                    }
                }
                // Six cards on three keys: pair straight is tried before triple straight here.
                if (cards.Count == 6)
                {
                    if (IsLiandui(cardkeys, cardsStat, cardsDict, cards, fengRenPeiNum, out keyvalue))
                    {
                        if (outedCardTypeId == 0 || outedCardTypeId == CARD_TYPE_PAIR_STRAIGHT)
                        {
                            return CARD_TYPE_PAIR_STRAIGHT;
                        }
                    }
                    if (IsFeijhi0(cardkeys, cardsStat, cardsDict, cards, fengRenPeiNum, out keyvalue))
                    {
                        if (outedCardTypeId == 0 || outedCardTypeId == CARD_TYPE_TRIPLE_STRAIGHT)
                        {
                            return CARD_TYPE_TRIPLE_STRAIGHT;
                        }
                    }
                }
            }
            else if (cardkeys.Count == 4)
            {
                // Four keys and five cards: a straight with one gap that a card from the 14 bucket
                // fills. Six cards on four keys can only be the pair-straight shape handled by
                // IsLiandui's four-key branch.
                if (cards.Count == 5)
                {
                    if (IsSameColorShunzi(cardkeys, cardsStat, cardsDict, cards, fengRenPeiNum, out keyvalue))
                    {
                        if (outedCardTypeId == 0 || outedCardTypeId <= CARD_TYPE_BOMB)
                        {
                            return CARD_TYPE_BOMB;
                        }
                    }
                    if (IsShunzi(cardkeys, cardsStat, cardsDict, cards, fengRenPeiNum, out keyvalue))
                    {
                        if (outedCardTypeId == 0 || outedCardTypeId == CARD_TYPE_STRAIGHT)
                        {
                            return CARD_TYPE_STRAIGHT;
                        }
                    }
                }
                else if (cards.Count == 6)
                {
                    if (IsLiandui(cardkeys, cardsStat, cardsDict, cards, fengRenPeiNum, out keyvalue))
                    {
                        if (outedCardTypeId == 0 || outedCardTypeId == CARD_TYPE_PAIR_STRAIGHT)
                        {
                            return CARD_TYPE_PAIR_STRAIGHT;
                        }
                    }
                }
            }
            else if (cardkeys.Count == 5)
            {
                // Five distinct keys and five cards: only straights fit, and the same-colour test
                // runs first.
                if (cards.Count == 5)
                {
                    if (IsSameColorShunzi(cardkeys, cardsStat, cardsDict, cards, fengRenPeiNum, out keyvalue))
                    {
                        if (outedCardTypeId == 0 || outedCardTypeId <= CARD_TYPE_BOMB)
                        {
                            return CARD_TYPE_BOMB;
                        }
                    }
                    if (IsShunzi(cardkeys, cardsStat, cardsDict, cards, fengRenPeiNum, out keyvalue))
                    {
                        if (outedCardTypeId == 0 || outedCardTypeId == CARD_TYPE_STRAIGHT)
                        {
                            return CARD_TYPE_STRAIGHT;
                        }
                    }
                }
            }
            return CARD_TYPE_NULL;
        }

        /// <summary>
        /// Accepts exactly five cards with no joker on top and every non-14 key held once. It then
        /// builds resultList from the plain keys plus, in some cases, fengRenPeiOriginalSortNum,
        /// and requires the span to be at most 4. keyvalue is the top of the run: resultList[0] + 4
        /// capped at 13, or 4 when 13 sits below 1. For example, keys [3,4,5,6,7] give 7 and keys
        /// [1,2,3,4,13] give 4.
        /// </summary>
        public static bool IsShunzi(List<int> cardkeys, Dictionary<int, int> cardsStat, Dictionary<int, List<int>> cardsDict, List<int> cards,
                   int fengRenPeiNum, out int keyvalue)
        {
            keyvalue = 0;
            // Only five-card hands are straights here; any other size returns false with keyvalue
            // 0.
            if (cardkeys == null || cardkeys.Count == 0 || cardsStat == null || cardsDict == null || cards == null || cards.Count != 5)
            {
                return false;
            }
            var lastIndex = cardkeys.Count - 1;
            if (cardkeys[lastIndex] == (int)CardAttribute.LITTLE_JOKER_16 || cardkeys[lastIndex] == (int)CardAttribute.BIG_JOKER_15)
            {
                return false;
            }
            // The 14 bucket may hold several cards, so its count is skipped, while every plain key
            // must appear exactly once. A plain value held twice rejects the hand.
            if (cardkeys[lastIndex] == 14)
            {
                for (int i = lastIndex - 1; i >= 0; i--)
                {
                    if (cardsStat[cardkeys[i]] != 1)
                    {
                        return false;
                    }
                }
            }
            else
            {
                for (int i = lastIndex; i >= 0; i--)
                {
                    if (cardsStat[cardkeys[i]] != 1)
                    {
                        return false;
                    }
                }
            }
            // The two counts pick the shape: how many fengRenPei can fill gaps, and how many jiPai
            // cards there are in all. Any other jiPai card enters the run as
            // fengRenPeiOriginalSortNum.
            var fengRenPeiCount = GetFengRenPeiCount(cards, fengRenPeiNum);
            var jiPaiCount = GetJiPaiCount(cards, fengRenPeiNum);
            var fengRenPeiOriginalSortNum = EggCardInfo.GetFengRenPeiOriginalSortNum(fengRenPeiNum);
            // canJipai marks that the counts fit a shape below. fengrenpeiDefault adds
            // fengRenPeiOriginalSortNum to the run as a real value. actualKeysCount is how many
            // leading plain keys enter the run, which leaves key 14 out.
            var canJipai = false;
            var fengrenpeiDefault = false;
            var actualKeysCount = 0;
            // Three keys: two plain singles and three cards in bucket 14, two of them fengRenPei.
            // The remaining card counts as fengRenPeiOriginalSortNum, giving three real values,
            // and the two fengRenPei fill the gaps.
            if (cardkeys.Count == 3 && fengRenPeiCount == 2 && jiPaiCount == 3)
            {
                canJipai = true;
                fengrenpeiDefault = true; //顺子是否包含有逢人配
                actualKeysCount = 2;
            }
            else if (cardkeys.Count == 4 && jiPaiCount == 2 && fengRenPeiCount > 0)
            {
                // Four keys: three plain singles and two cards in bucket 14. With one fengRenPei,
                // the other bucket card enters as fengRenPeiOriginalSortNum and the fengRenPei
                // fills one gap. With two, both fill gaps around the three real values. Example:
                // plain [3,4,6] with fengRenPeiOriginalSortNum 7 gives [3,4,6,7], span 4, keyvalue
                // 7.
                if (fengRenPeiCount == 1)
                {
                    canJipai = true;
                    fengrenpeiDefault = true;
                    actualKeysCount = 3;
                }
                else if (fengRenPeiCount == 2)
                {
                    canJipai = true;
                    actualKeysCount = 3;
                }

            }
            else if (cardkeys.Count == 5)
            {
                // Five keys: with no jiPai, all five plain values form the run. With one jiPai,
                // the last key is dropped and either a fengRenPei fills a gap or, with no
                // fengRenPei, fengRenPeiOriginalSortNum is added as the fifth value.
                if (jiPaiCount == 0)
                {
                    canJipai = true;
                    actualKeysCount = 5;
                }
                else if (jiPaiCount == 1)
                {
                    canJipai = true;       //这是 五张牌顺子 有普通鸡牌 的情况
                    actualKeysCount = 4;
                    if (fengRenPeiCount == 0)
                    {
                        fengrenpeiDefault = true; //补逢人配
                    }
                }
            }

            // When no shape fit, keyvalue stays 0 and the method returns false.
            if (canJipai == true)
            {
                var resultList = new List<int>();
                for (int i = 0; i < actualKeysCount; i++)
                {
                    resultList.Add(cardkeys[i]);
                }
                if (fengrenpeiDefault == true)
                {
                    resultList.Add(fengRenPeiOriginalSortNum);   // 逢人配本来面目
                }
                // The list is sorted because fengRenPeiOriginalSortNum may be lower than the plain
                // keys, and the span test reads the first and last entries.
                resultList.Sort();
                var keysCount = resultList.Count;
                // When the highest value is 13 and every other value is 4 or less, 13 counts below
                // 1 and the run tops at 4. For example, [1,2,3,13] with one fengRenPei gives
                // keyvalue 4.
                var isKingJoker13 = resultList[keysCount - 1] == 13;
                if (isKingJoker13)
                {
                    for (int i = keysCount - 2; i >= 0; i--)
                    {
                        if (resultList[i] > 4)
                        {
                            isKingJoker13 = false;
                            break;
                        }
                    }
                }
                if (isKingJoker13)
                {
                    keyvalue = 4;
                }
                else if (resultList[keysCount - 1] - resultList[0] < 5)
                {
                    // Otherwise the values must fit within five consecutive ranks. keyvalue is the
                    // lowest value plus 4, capped at 13, so [10,11,12,13] with one gap filled is
                    // read as 9 to 13 and gives 13.
                    keyvalue = resultList[0] + 4 > 13 ? 13 : (resultList[0] + 4);
                }
            }
            // A zero keyvalue is the only failure signal, so every accepted run must produce a
            // positive top value.
            if (keyvalue > 0)
            {
                return true;
            }
            return false;

        }

        /// <summary>
        /// Tests six cards for two consecutive triples and sets keyvalue to the higher triple's
        /// value, or to 1 when the pair is 13 and 1 (13 counts below 1). Two-key hands are split on
        /// how many fengRenPei they hold. Three-key hands need fengRenPeiCount to equal jiPaiCount.
        /// </summary>
        public static bool IsFeijhi0(List<int> cardkeys, Dictionary<int, int> cardsStat, Dictionary<int, List<int>> cardsDict, List<int> cards, int fengRenPeiNum, out int keyvalue)
        {
            keyvalue = 0;
            if (cardkeys == null || cardsStat == null || cardsDict == null || cards == null || cards.Count != 6)
            {
                return false;
            }
            // Two keys: a joker as the higher key can never be part of a triple straight.
            if (cardkeys.Count == 2)
            {
                if (cardkeys[1] == (int)CardAttribute.LITTLE_JOKER_16 || cardkeys[1] == (int)CardAttribute.BIG_JOKER_15)
                {
                    return false;
                }
                var fengRenPeiCount = GetFengRenPeiCount(cards, fengRenPeiNum);
                var jiPaiCount = GetJiPaiCount(cards, fengRenPeiNum);
                var canJipai = false;
                // The count split says whether the run is two plain triples or uses bucket 14. For
                // one fengRenPei, a 3/3 or 2/4 split fits; for two, a 1/5 or 2/4 split fits.
                switch (fengRenPeiCount)
                {
                    case 0:
                        if (cardsStat[cardkeys[0]] == 3 && cardsStat[cardkeys[1]] == 3)
                        {
                            //不可以抓鸡牌的情况
                            if (jiPaiCount == 0)
                            {
                                // Plain triples with no jiPai: 13 with 1 gives keyvalue 1, and
                                // adjacent values give the higher one, so [8,9] gives 9. Any other
                                // gap leaves 0.
                                if (cardkeys[1] == 13 && cardkeys[0] == 1)
                                {
                                    keyvalue = 1;
                                }
                                else if (cardkeys[1] - cardkeys[0] == 1)
                                {
                                    keyvalue = cardkeys[1];
                                }
                            }
                            else if (jiPaiCount > 0)
                            {
                                canJipai = true;
                            }
                        }
                        break;
                    case 1:
                        if ((cardsStat[cardkeys[0]] == 3 && cardsStat[cardkeys[1]] == 3) ||
                         (cardsStat[cardkeys[0]] == 2 && cardsStat[cardkeys[1]] == 4)
                        )
                        {
                            canJipai = true;
                        }
                        break;
                    case 2:
                        if ((cardsStat[cardkeys[0]] == 1 && cardsStat[cardkeys[1]] == 5) ||
                         (cardsStat[cardkeys[0]] == 2 && cardsStat[cardkeys[1]] == 4)
                        )
                        {
                            canJipai = true;
                        }
                        break;
                }
                // Bucket 14 enters as fengRenPeiOriginalSortNum and must sit next to cardkeys[0],
                // with 13 and 1 counted as adjacent. Example: fengRenPeiOriginalSortNum 8 with
                // plain key 7 gives 8, and with plain key 9 gives 9.
                if (canJipai)
                {
                    var fengRenPeiOriginalSortNum = EggCardInfo.GetFengRenPeiOriginalSortNum(fengRenPeiNum);
                    if ((fengRenPeiOriginalSortNum == 13 && cardkeys[0] == 1) ||
                     (fengRenPeiOriginalSortNum == 1 && cardkeys[0] == 13))
                    {
                        keyvalue = 1;
                    }
                    else if (fengRenPeiOriginalSortNum - cardkeys[0] == 1)
                    {
                        keyvalue = fengRenPeiOriginalSortNum;
                    }
                    else if (cardkeys[0] - fengRenPeiOriginalSortNum == 1)
                    {
                        keyvalue = cardkeys[0];
                    }
                }
            }
            else if (cardkeys.Count == 3)
            {
                if (cardkeys[2] == (int)CardAttribute.LITTLE_JOKER_16 || cardkeys[2] == (int)CardAttribute.BIG_JOKER_15)
                {
                    return false;
                }
                var fengRenPeiCount = GetFengRenPeiCount(cards, fengRenPeiNum);
                var jiPaiCount = GetJiPaiCount(cards, fengRenPeiNum);
                // Three keys need fengRenPeiCount equal to jiPaiCount. One fengRenPei completes a
                // 2/3 or 3/2 split of the plain keys. With two, the plain keys hold four cards,
                // and any split of those (1/3, 2/2 or 3/1) can be topped up into two triples.
                if (fengRenPeiCount > 0 && fengRenPeiCount == jiPaiCount)
                {
                    var success = false;
                    if (fengRenPeiCount == 1)
                    {
                        if (cardsStat[cardkeys[0]] == 2 && cardsStat[cardkeys[1]] == 3)
                        {
                            success = true;
                        }
                        else if (cardsStat[cardkeys[0]] == 3 && cardsStat[cardkeys[1]] == 2)
                        {
                            success = true;
                        }
                    }
                    else if (fengRenPeiCount == 2)
                    {
                        success = true;
                    }
                    if (success)
                    {
                        // The same adjacency rule as the two-key case applies: [1,13] gives 1 and
                        // [6,7] gives 7.
                        if (cardkeys[1] == 13 && cardkeys[0] == 1)
                        {
                            keyvalue = 1;
                        }
                        else if (cardkeys[1] - cardkeys[0] == 1)
                        {
                            keyvalue = cardkeys[1];
                        }
                    }
                }
            }
            if (keyvalue > 0)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Tests six cards for three consecutive pairs and sets keyvalue to the highest pair's
        /// value, with 13 allowed below 1 so that 13,1,2 gives 2. The three-key, two-key and
        /// four-key hands each place fengRenPei and other jiPai cards differently. Other jiPai
        /// cards are read as fengRenPeiOriginalSortNum.
        /// </summary>
        public static bool IsLiandui(List<int> cardkeys, Dictionary<int, int> cardsStat, Dictionary<int, List<int>> cardsDict, List<int> cards, int fengRenPeiNum, out int keyvalue)
        {
            keyvalue = 0;
            if (cardkeys == null || cardsStat == null || cardsDict == null || cards == null || cards.Count != 6)
            {
                return false;
            }
            var fengRenPeiCount = GetFengRenPeiCount(cards, fengRenPeiNum);
            var jiPaiCount = GetJiPaiCount(cards, fengRenPeiNum);
            // These are computed once for all branches. fengRenPeiOriginalSortNum is the value
            // that jiPai pairs which are not fengRenPei are treated as.
            var fengRenPeiOriginalSortNum = EggCardInfo.GetFengRenPeiOriginalSortNum(fengRenPeiNum);
            if (cardkeys.Count == 3)
            {
                if (cardkeys[2] == (int)CardAttribute.LITTLE_JOKER_16 || cardkeys[2] == (int)CardAttribute.BIG_JOKER_15)
                {
                    return false;
                }
                var canJipai = false;
                // Three keys: case 0 needs three plain pairs, or passes the 14 bucket to the
                // canJipai step. Case 1 needs two plain pairs with two jiPai, or three jiPai. Case
                // 2 either places the two fengRenPei as a pair next to two plain pairs or, with
                // more jiPai, passes to canJipai.
                switch (fengRenPeiCount)
                {
                    case 0:
                        if (cardsStat[cardkeys[0]] == 2 && cardsStat[cardkeys[1]] == 2 && cardsStat[cardkeys[2]] == 2)
                        {
                            if (jiPaiCount == 0)
                            {
                                // With no jiPai, 1,2,13 gives 2 because 13 sits below 1. Otherwise
                                // the pairs must span exactly 2, so [4,5,6] gives 6.
                                if (cardkeys[2] == 13 &&
                                 cardkeys[0] == 1 &&
                                 cardkeys[1] == 2)
                                {
                                    keyvalue = 2;
                                }
                                else if (cardkeys[2] - cardkeys[0] == 2)
                                {
                                    keyvalue = cardkeys[2];
                                }
                            }
                            else if (jiPaiCount > 0)
                            {
                                canJipai = true;
                            }
                        }
                        break;
                    case 1:
                        if ((jiPaiCount == 2 && cardsStat[cardkeys[0]] == 2 && cardsStat[cardkeys[1]] == 2) || jiPaiCount == 3)
                        {
                            canJipai = true;
                        }
                        break;
                    case 2:
                        // Two fengRenPei with two plain pairs form the third pair wherever it
                        // fits. [1,13] gives 2 (13,1,2). Adjacent [5,6] gives 7, capped so that
                        // [12,13] gives 13 (11,12,13). A gap such as [4,6] gives 6, with the
                        // middle pair filled.
                        if (jiPaiCount == 2 && cardsStat[cardkeys[0]] == 2 && cardsStat[cardkeys[1]] == 2)
                        {
                            if (cardkeys[1] == 13 && cardkeys[0] == 1)
                            {
                                keyvalue = 2;
                            }
                            else if (cardkeys[1] - cardkeys[0] == 1)
                            {
                                keyvalue = cardkeys[1] + 1 < 14 ? cardkeys[1] + 1 : 13;
                            }
                            else if (cardkeys[1] - cardkeys[0] == 2)
                            {
                                keyvalue = cardkeys[1];
                            }
                        }
                        else if (jiPaiCount == 3 || jiPaiCount == 4)
                        {
                            canJipai = true;
                        }
                        break;
                }
                // The 14 bucket is read as a pair of fengRenPeiOriginalSortNum and joined with the
                // two plain keys. The three values must then be 1,2,13 (keyvalue 2) or span
                // exactly 2. Example: plain [5,6] with fengRenPeiOriginalSortNum 7 gives 7.
                if (canJipai == true)
                {
                    var resultList = new List<int>();
                    resultList.Add(cardkeys[0]);
                    resultList.Add(cardkeys[1]);
                    resultList.Add(fengRenPeiOriginalSortNum);   // 逢人配本来面目
                    resultList.Sort();
                    if (resultList[0] == 1 && resultList[1] == 2 && resultList[2] == 13)
                    {
                        keyvalue = 2;
                    }
                    else if (resultList[2] - resultList[0] == 2)
                    {
                        keyvalue = resultList[2];
                    }
                }
            }
            else if (cardkeys.Count == 2)
            {
                if (cardkeys[1] == (int)CardAttribute.LITTLE_JOKER_16 || cardkeys[1] == (int)CardAttribute.BIG_JOKER_15)
                {
                    return false;
                }
                // Two keys with two fengRenPei among four jiPai. The pair of
                // fengRenPeiOriginalSortNum and the plain pair are two of the three pairs, and the
                // fengRenPei pair fills the third, above or below. Cases 13, 1, 2 and 12 handle 13
                // counting below 1 and the cap at 13.
                if (fengRenPeiCount == 2 && jiPaiCount == 4)
                {
                    switch (fengRenPeiOriginalSortNum)
                    {
                        case 13:
                            if (cardkeys[0] == 1 || cardkeys[0] == 2)
                            {
                                keyvalue = 2;
                            }
                            else if (cardkeys[0] == 12 || cardkeys[0] == 11)
                            {
                                keyvalue = 13;
                            }
                            break;
                        case 1:
                            if (cardkeys[0] == 13)
                            {
                                keyvalue = 2;
                            }
                            else if (cardkeys[0] == 2 || cardkeys[0] == 3)
                            {
                                keyvalue = 3;
                            }
                            break;
                        case 2:
                            if (cardkeys[0] == 13)
                            {
                                keyvalue = 2;
                            }
                            else if (cardkeys[0] == 1)
                            {
                                keyvalue = 3;
                            }
                            else if (cardkeys[0] == 3 || cardkeys[0] == 4)
                            {
                                keyvalue = 4;
                            }
                            break;
                        case 12:
                            if (cardkeys[0] == 10)
                            {
                                keyvalue = 12;
                            }
                            else if (cardkeys[0] == 11 || cardkeys[0] == 13)
                            {
                                keyvalue = 13;
                            }
                            break;
                        // Default examples with fengRenPeiOriginalSortNum 7: plain key 5 gives 7
                        // (5,6,7), plain 6 gives 8 (6,7,8), and plain 8 or 9 gives 9 (7,8,9).
                        // Value 12 has its own case because a plain 13 would give 14 here.
                        default:
                            if (fengRenPeiOriginalSortNum - cardkeys[0] == 2)
                            {
                                keyvalue = fengRenPeiOriginalSortNum;
                            }
                            else if (fengRenPeiOriginalSortNum - cardkeys[0] == 1)
                            {
                                keyvalue = fengRenPeiOriginalSortNum + 1;
                            }
                            else if (cardkeys[0] - fengRenPeiOriginalSortNum == 1 || cardkeys[0] - fengRenPeiOriginalSortNum == 2)
                            {
                                keyvalue = fengRenPeiOriginalSortNum + 2;
                            }
                            break;
                    }
                }
            }
            else if (cardkeys.Count == 4)       //由飞机变连对的特殊情况
            {
                // Four keys: a joker as the top key ends the test.
                if (cardkeys[3] == (int)CardAttribute.LITTLE_JOKER_16 || cardkeys[3] == (int)CardAttribute.BIG_JOKER_15)
                {
                    return false;
                }
                // Every jiPai card must be a fengRenPei and at least one must be present. The
                // three plain keys then hold four or five cards, none more than two, and the
                // fengRenPei complete the pairs.
                if (fengRenPeiCount != jiPaiCount)
                {
                    return false;
                }
                if (fengRenPeiCount == 0)
                {
                    return false;
                }
                // Scans the three plain keys; any value held three or more times cannot be one of
                // the pairs.
                for (int i = 2; i > -1; i--)
                {
                    if (cardsStat[cardkeys[i]] > 2)
                    {
                        return false;
                    }
                }
                // Only the three plain keys decide the run: 1,2,13 gives 2, and a span of exactly
                // 2 gives the top, so [7,8,9] gives 9.
                var list = new List<int>();
                list.Add(cardkeys[0]);
                list.Add(cardkeys[1]);
                list.Add(cardkeys[2]);
                list.Sort();
                if (list[0] == 1 && list[1] == 2 && list[2] == 13)
                {
                    keyvalue = 2;
                }
                else if (list[2] - list[0] == 2)
                {
                    keyvalue = list[2];
                }
            }
            if (keyvalue > 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Tests five cards for a triple plus a pair and sets keyvalue to the triple's value. With
        /// two keys, the split of counts decides which key is the triple; when that key is 14 the
        /// result is 14, which SuoPaiCardsAgainSort handles as a triple built from bucket 14. With
        /// three keys, fengRenPeiCount must equal jiPaiCount.
        /// </summary>
        public static bool IsSanDaiDui(List<int> cardkeys, Dictionary<int, int> cardsStat, Dictionary<int, List<int>> cardsDict, List<int> cards, int fengRenPeiNum,
          out int keyvalue)
        {
            keyvalue = 0;
            if (cardkeys == null || cardsStat == null || cardsDict == null || cards == null || cards.Count != 5)
            {
                return false;
            }
            var fengRenPeiCount = GetFengRenPeiCount(cards, fengRenPeiNum);
            var jiPaiCount = GetJiPaiCount(cards, fengRenPeiNum);
            // Two keys, with no joker test here: a joker pair can be the pair of a plain triple.
            if (cardkeys.Count == 2)
            {
                switch (fengRenPeiCount)
                {
                    // With no fengRenPei, a plain 3/2 split in either order fits, so {5:3, 9:2}
                    // gives 5.
                    case 0:
                        if (cardsStat[cardkeys[0]] == 3 && cardsStat[cardkeys[1]] == 2)
                        {
                            keyvalue = cardkeys[0];
                        }
                        else if (cardsStat[cardkeys[1]] == 3 && cardsStat[cardkeys[0]] == 2)
                        {
                            keyvalue = cardkeys[1];
                        }
                        break;
                    // One fengRenPei: besides the 3/2 splits, a 1/4 split takes the four-card key
                    // as the triple while the fengRenPei pairs with the single card.
                    case 1:
                        if (cardsStat[cardkeys[1]] == 2 && cardsStat[cardkeys[0]] == 3)
                        {
                            keyvalue = cardkeys[0];
                        }
                        else if (cardsStat[cardkeys[1]] == 3 && cardsStat[cardkeys[0]] == 2)
                        {
                            keyvalue = cardkeys[1];
                        }
                        else if (cardsStat[cardkeys[1]] == 4 && cardsStat[cardkeys[0]] == 1)
                        {
                            keyvalue = cardkeys[1];
                        }
                        break;
                    case 2:
                        if (cardsStat[cardkeys[1]] == 3 && cardsStat[cardkeys[0]] == 2)
                        {
                            keyvalue = cardkeys[1];
                        }
                        else if (cardsStat[cardkeys[1]] == 4 && cardsStat[cardkeys[0]] == 1)
                        {
                            keyvalue = cardkeys[1];
                        }
                        break;
                }
            }
            else if (cardkeys.Count == 3)
            {
                // Three keys: the fengRenPei count must match the jiPai count and be nonzero
                // before any split is tried.
                if (fengRenPeiCount > 0 && fengRenPeiCount == jiPaiCount)
                {
                    switch (fengRenPeiCount)
                    {
                        // One fengRenPei with a joker pair on top: the fengRenPei turns the plain
                        // pair into the triple. Otherwise the two plain keys must hold four cards.
                        // A 2/2 split makes the higher key the triple, so [5,5,9,9] plus a
                        // fengRenPei gives 9, and a 3/1 split keeps the existing triple.
                        case 1:
                            if (cardkeys[2] == (int)CardAttribute.LITTLE_JOKER_16 || cardkeys[2] == (int)CardAttribute.BIG_JOKER_15)
                            {
                                if ((cardsStat[cardkeys[2]] == 2 && cardsStat[cardkeys[0]] == 2))
                                {
                                    keyvalue = cardkeys[0];
                                }
                            }
                            else
                            {
                                //除了有王之外的情况，那么 两个值相加必须是 4
                                if (cardsStat[cardkeys[0]] + cardsStat[cardkeys[1]] == 4)
                                {
                                    if (cardsStat[cardkeys[1]] == 2 && cardsStat[cardkeys[0]] == 2)
                                    {
                                        keyvalue = cardkeys[1];
                                    }
                                    else
                                    {
                                        keyvalue = cardsStat[cardkeys[0]] == 3 ? cardkeys[0] : cardkeys[1];
                                    }
                                }
                            }
                            break;
                        // Two fengRenPei: with a joker pair, a single plain card plus both
                        // fengRenPei makes the triple. Otherwise the plain keys hold three cards,
                        // and since either key can be raised to the triple, keyvalue is the higher
                        // key. [5,5,9] and [5,9,9] plus two fengRenPei both give 9.
                        case 2:
                            if (cardkeys[2] == (int)CardAttribute.LITTLE_JOKER_16 || cardkeys[2] == (int)CardAttribute.BIG_JOKER_15)
                            {
                                if (cardsStat[cardkeys[2]] == 2 && cardsStat[cardkeys[0]] == 1)
                                {
                                    keyvalue = cardkeys[0];
                                }
                            }
                            else
                            {
                                //除了有王之外的情况，那么 两个值相加必须是 3
                                if (cardsStat[cardkeys[0]] + cardsStat[cardkeys[1]] == 3)
                                {
                                    keyvalue = cardkeys[1];
                                }
                            }
                            break;
                    }
                }
            }
            if (keyvalue > 0)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Counts exact matches of fengRenPeiNum; a null list gives 0.
        /// </summary>
        public static int GetFengRenPeiCount(List<int> cardsList, int fengRenPeiNum)
        {
            int count = 0;
            if (cardsList != null)
            {
                var cardsListCount = cardsList.Count;
                for (int i = 0; i < cardsListCount; i++)
                {
                    if (cardsList[i] == fengRenPeiNum)
                    {
                        count++;
                    }
                }
            }
            return count;
        }
        /// <summary>
        /// Counts the cards that EggCardInfo.GetIsJiPaiByServerNum accepts for this fengRenPeiNum.
        /// The Is* checks use this count together with GetFengRenPeiCount to pick which shape
        /// applies.
        /// </summary>
        private static int GetJiPaiCount(List<int> cardsList, int fengRenPeiNum)
        {
            int count = 0;
            if (cardsList != null)
            {
                var cardsListCount = cardsList.Count;
                for (int i = 0; i < cardsListCount; i++)
                {
                    if (EggCardInfo.GetIsJiPaiByServerNum(cardsList[i], fengRenPeiNum))
                    {
                        count++;
                    }
                }
            }
            return count;
        }
        /// <summary>
        /// fengRenPei cards match any colour. A single card or an all-fengRenPei list counts as one
        /// colour; otherwise the colour of the first other card must match every other
        /// non-fengRenPei card.
        /// </summary>
        private static bool IsSameColor(List<int> cardsList, int fengRenPeiNum)
        {
            if (cardsList != null && cardsList.Count > 0)
            {
                var cards_count = cardsList.Count;
                if (cards_count == 1)
                {
                    return true;
                }
                if (GetFengRenPeiCount(cardsList, fengRenPeiNum) == cards_count)
                {
                    return true;
                }
                int color = -1;
                for (int i = 0; i < cards_count; i++)
                {
                    if (cardsList[i] != fengRenPeiNum)
                    {
                        color = EggCardInfo.GetCardColor(cardsList[i]);
                        break;
                    }
                }
                if (color == -1)
                {
                    return false;
                }
                var is_same_color = true;
                for (int i = 1; i < cards_count; i++)
                {
                    if (cardsList[i] != fengRenPeiNum && color != EggCardInfo.GetCardColor(cardsList[i]))
                    {
                        is_same_color = false;
                        break;
                    }
                }
                return is_same_color;
            }
            return false;
        }
        /// <summary>
        /// The &amp;&amp; keeps IsShunzi from running on mixed colours, so keyvalue stays 0
        /// whenever colour alone causes false.
        /// </summary>
        private static bool IsSameColorShunzi(List<int> cardkeys, Dictionary<int, int> cardsStat, Dictionary<int, List<int>> cardsDict, List<int> cards,
          int fengRenPeiNum, out int keyvalue)
        {
            keyvalue = 0;
            return IsSameColor(cards, fengRenPeiNum) && IsShunzi(cardkeys, cardsStat, cardsDict, cards, fengRenPeiNum, out keyvalue);
        }
        /// <summary>
        /// Decides whether my classified play beats the previous one, and the order of the tests is
        /// the rule set. Leading (previous type NULL) allows any valid play. The king bomb beats
        /// everything and nothing beats it. Any bomb beats a non-bomb, two bombs compare by
        /// GetBombType and then by key, and otherwise only the same type with a higher value wins.
        /// </summary>
        public static bool CanSend(List<int> cards, List<int> upcards, int mycardtype, int upcardtype, int mycardvalue, int upcardvalue,
          int fengRenPeiNum, out bool isTonghua)
        {
            isTonghua = false;
            int keyvalue;
            // isTonghua is set here for a CARD_TYPE_BOMB play ranked BOMB_TYPE_TONGHUA, before any
            // early return, so the caller learns it even when the play leads.
            if (mycardtype == CARD_TYPE_BOMB && GetBombType(cards, fengRenPeiNum, out keyvalue, mycardvalue) == BOMB_TYPE_TONGHUA)
            {
                isTonghua = true;
            }
            if (upcardtype == CARD_TYPE_NULL && mycardtype > CARD_TYPE_NULL)
            {
                return true;
            }
            if (mycardtype == CARD_TYPE_NULL)
            {
                return false;
            }
            //打不过王炸
            if (upcardtype == CARD_TYPE_KING_BOMB)
            {
                return false;
            }
            //王炸炸所有牌
            if (mycardtype == CARD_TYPE_KING_BOMB)
            {
                return true;
            }
            // Every type from CARD_TYPE_BOMB upward counts as a bomb here, including
            // CARD_TYPE_STRAIGHT_FLUSH.
            if (upcardtype < CARD_TYPE_BOMB && mycardtype >= CARD_TYPE_BOMB)
            {
                return true;
            }
            // Bomb against bomb compares the bomb rank first, then the key from GetBombType.
            // Example: my five-card same-colour straight (TONGHUA, 3) beats a five-card bomb
            // (WUXING, 2) but not a six-card one (LIUXING, 4), and of two four-card bombs of 9 and
            // 7 the 9 wins.
            if (upcardtype >= CARD_TYPE_BOMB && mycardtype >= CARD_TYPE_BOMB)
            {
                int mycardbomb;
                var mytype = GetBombType(cards, fengRenPeiNum, out mycardbomb, mycardvalue);
                if (mytype == BOMB_TYPE_TONGHUA)
                {
                    isTonghua = true;
                }
                int updecvalue;
                var uptype = GetBombType(upcards, fengRenPeiNum, out updecvalue, upcardvalue);
                if (mytype > uptype)
                {
                    return true;
                }
                if (mytype == uptype && mycardbomb > updecvalue)
                {
                    return true;
                }
                return false;
            }
            // GetCardType returns each of these types for only one card count, so equal types also
            // mean equal sizes and only the value needs comparing.
            if (upcardtype == mycardtype && mycardvalue > upcardvalue)
            {
                if (upcardtype == CARD_TYPE_SINGLE || upcardtype == CARD_TYPE_PAIR || upcardtype == CARD_TYPE_TRIPLE ||
                  upcardtype == CARD_TYPE_TRIPLE_WITH_PAIR || upcardtype == CARD_TYPE_STRAIGHT || upcardtype == CARD_TYPE_PAIR_STRAIGHT ||
                  upcardtype == CARD_TYPE_TRIPLE_STRAIGHT)
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Raw-card entry point for bomb ranking. cardvalue is used only for plays with more than
        /// two keys, which rank as TONGHUA with that value as the key.
        /// </summary>
        public static int GetBombType(List<int> allcards, int fengRenPeiNum, out int keyvalue, int cardvalue)
        {
            keyvalue = 0;
            if (allcards == null || allcards.Count == 0)
            {
                return BOMB_TYPE_NULL;
            }
            Dictionary<int, List<int>> cardsDict;
            Dictionary<int, int> cardsStat;
            List<int> cardkeys;
            DDZGuanEggCardHelperVersion2.GetCardsInfo(allcards, fengRenPeiNum, out cardsDict, out cardsStat, out cardkeys);
            return GetBombType(cardkeys, cardsStat, cardsDict, allcards, fengRenPeiNum, out keyvalue, cardvalue);
        }
        /// <summary>
        /// Returns the colour of the first card that is not a fengRenPei, or -1 when the list is
        /// empty or holds only fengRenPei.
        /// </summary>
        public static int GetTongHuaColor(List<int> allcards, int fengRenPeiNum)
        {
            if (allcards == null || allcards.Count == 0)
            {
                return -1;
            }
            for (int i = 0; i < allcards.Count; i++)
            {
                if (allcards[i] != fengRenPeiNum)
                {
                    return EggCardInfo.GetCardColor(allcards[i]);
                }
            }
            return -1;
        }
        /// <summary>
        /// Maps a same-value bomb size to its rank; counts outside 4 to 10 give BOMB_TYPE_NULL.
        /// TONGHUA never comes from here.
        /// </summary>
        private static int GetBombTypeByCardsCount(int cardsCount)
        {
            switch (cardsCount)
            {
                case 4:
                    return BOMB_TYPE_SIXING;
                case 5:
                    return BOMB_TYPE_WUXING;
                case 6:
                    return BOMB_TYPE_LIUXING;
                case 7:
                    return BOMB_TYPE_QIXING;
                case 8:
                    return BOMB_TYPE_BAXING;
                case 9:
                    return BOMB_TYPE_JIUXING;
                case 10:
                    return BOMB_TYPE_SHIXING;
            }
            return BOMB_TYPE_NULL;
        }
        /// <summary>
        /// Ranks a bomb from its key views. One key with four or more cards, or one plain key plus
        /// a 14 bucket made only of fengRenPei, ranks by card count with that key as keyvalue. More
        /// than two keys with a positive cardvalue ranks as TONGHUA. Anything else, including the
        /// four-joker king bomb, gives BOMB_TYPE_NULL; CanSend settles the king bomb before
        /// reaching here.
        /// </summary>
        private static int GetBombType(List<int> cardkeys, Dictionary<int, int> cardsStat, Dictionary<int, List<int>> cardsDict, List<int> cards,
            int fengRenPeiNum, out int keyvalue, int cardvalue = 0)
        {
            keyvalue = 0;
            if (cardsStat == null || cardsStat.Count == 0)
            {
                return BOMB_TYPE_NULL;
            }
            // A single key with only one to three cards is not a bomb and falls through to
            // BOMB_TYPE_NULL.
            if (cardkeys.Count == 1 && cards.Count > 3)
            {
                keyvalue = cardkeys[0];
                return GetBombTypeByCardsCount(cards.Count);
            }
            else if (cardkeys.Count == 2)
            {
                // This is the same test as the seven-plus bomb branch of GetCardType: the 14
                // bucket must hold only fengRenPei and the two keys must cover every card. For
                // example, three 6s plus two fengRenPei rank WUXING with keyvalue 6.
                if (cards.Count > 3 && cardkeys[1] == 14 &&
                  GetFengRenPeiCount(cards, fengRenPeiNum) == cardsStat[cardkeys[1]] &&
                  cardsStat[cardkeys[1]] + cardsStat[cardkeys[0]] == cards.Count)
                {
                    keyvalue = cardkeys[0];
                    return GetBombTypeByCardsCount(cards.Count);
                }
            }
            else if (cardkeys.Count > 2 && cardvalue > 0)
            {
                // The key count alone does not prove a same-colour run here; the value passed in
                // from the classified play is taken as its key.
                keyvalue = cardvalue;
                return BOMB_TYPE_TONGHUA;
            }
            return BOMB_TYPE_NULL;
        }
        /// <summary>
        /// For six selected cards that read both as a triple straight and as a pair straight,
        /// builds both layouts as EggCardInfo lists, aircraft first and pair straight second. Each
        /// list is tagged with the keyvalue its Is* check produced. Every other selection gives an
        /// empty list. In each layout, the two entries built with true take the place of the two
        /// fengRenPei cards.
        /// </summary>
        public static List<EggCardGroup> GetAllCardGroup(List<int> selectedCardList, int fengRenPeiNum)
        {
            var result = new List<EggCardGroup>();
            if (selectedCardList == null || selectedCardList.Count == 0)
            {
                return result;
            }
            Dictionary<int, List<int>> cardsDict;
            Dictionary<int, int> cardsStat;
            List<int> cardkeys;
            DDZGuanEggCardHelperVersion2.GetCardsInfo(selectedCardList, fengRenPeiNum, out cardsDict, out cardsStat, out cardkeys);
            // Only six-card selections can be read both ways, so any other size returns the empty
            // list.
            if (selectedCardList.Count == 6)
            {
                if (cardkeys.Count == 2)
                {
                    if (cardkeys[1] == (int)CardAttribute.LITTLE_JOKER_16 || cardkeys[1] == (int)CardAttribute.BIG_JOKER_15)
                    {
                        return result;
                    }
                    var fengRenPeiCount = GetFengRenPeiCount(selectedCardList, fengRenPeiNum);
                    var jiPaiCount = GetJiPaiCount(selectedCardList, fengRenPeiNum);
                    int keyvalue;
                    int keyvalue1;
                    // Two keys: a plain pair and a 14 bucket of four jiPai, two of them
                    // fengRenPei. Both checks must pass, and their keyvalues are kept separately
                    // for the two groups.
                    if (fengRenPeiCount == 2 && jiPaiCount == 4 && cardsStat[cardkeys[0]] == 2 &&
                    IsFeijhi0(cardkeys, cardsStat, cardsDict, selectedCardList, fengRenPeiNum, out keyvalue) &&
                    IsLiandui(cardkeys, cardsStat, cardsDict, selectedCardList, fengRenPeiNum, out keyvalue1))
                    {
                        //这种情况是飞机和连对都可以。
                        var pureJiPaiList = GetPureJiPaiList(cardsDict[cardkeys[1]], fengRenPeiNum);
                        var feijiList = new List<EggCardInfo>();
                        feijiList.Add(new EggCardInfo(pureJiPaiList[0], fengRenPeiNum, false));
                        feijiList.Add(new EggCardInfo(pureJiPaiList[1], fengRenPeiNum, false));
                        feijiList.Add(new EggCardInfo(cardsDict[cardkeys[0]][0], fengRenPeiNum, false));
                        feijiList.Add(new EggCardInfo(cardsDict[cardkeys[0]][1], fengRenPeiNum, false));
                        // For the aircraft, each fengRenPei becomes a card derived by % 13 from a
                        // real card, one from the jiPai pair and one from the plain pair, so each
                        // pair grows into a triple.
                        feijiList.Add(new EggCardInfo(pureJiPaiList[1] % 13, fengRenPeiNum, true));
                        feijiList.Add(new EggCardInfo(cardsDict[cardkeys[0]][1] % 13, fengRenPeiNum, true));
                        // The list is reordered by CardCommon.GetEggCardShunziListSorted before
                        // being wrapped, so its order does not follow the order the cards were
                        // added in.
                        feijiList = CardCommon.GetEggCardShunziListSorted(feijiList);
                        result.Add(new EggCardGroup(feijiList, CardGroupType.AIRCRAFT_CARD, keyvalue));

                        // For the pair straight, both fengRenPei become the same third pair value
                        // from GetFeijiAndLiandui4JipaiFixedSortNum, converted into a server
                        // number.
                        var fixedServerNum = EggCardInfo.GetOneTempServerNumBySortNum(
                          GetFeijiAndLiandui4JipaiFixedSortNum(EggCardInfo.GetFengRenPeiOriginalSortNum(fengRenPeiNum), cardkeys[0]));
                        var liandui = new List<EggCardInfo>();
                        liandui.Add(new EggCardInfo(pureJiPaiList[0], fengRenPeiNum, false));
                        liandui.Add(new EggCardInfo(pureJiPaiList[1], fengRenPeiNum, false));
                        liandui.Add(new EggCardInfo(cardsDict[cardkeys[0]][0], fengRenPeiNum, false));
                        liandui.Add(new EggCardInfo(cardsDict[cardkeys[0]][1], fengRenPeiNum, false));
                        liandui.Add(new EggCardInfo(fixedServerNum, fengRenPeiNum, true));
                        liandui.Add(new EggCardInfo(fixedServerNum, fengRenPeiNum, true));
                        liandui = CardCommon.GetEggCardShunziListSorted(liandui);
                        result.Add(new EggCardGroup(liandui, CardGroupType.LIANDUI_CARD, keyvalue1));
                    }
                }
                else if (cardkeys.Count == 3)
                {
                    if (cardkeys[2] == (int)CardAttribute.LITTLE_JOKER_16 || cardkeys[2] == (int)CardAttribute.BIG_JOKER_15)
                    {
                        return result;
                    }
                    var fengRenPeiCount = GetFengRenPeiCount(selectedCardList, fengRenPeiNum);
                    var jiPaiCount = GetJiPaiCount(selectedCardList, fengRenPeiNum);

                    int keyvalue;
                    // Three keys: two plain pairs and two fengRenPei with no other jiPai, and both
                    // readings are again required.
                    if (fengRenPeiCount == 2 && jiPaiCount == 2 && cardsStat[cardkeys[0]] == 2 && cardsStat[cardkeys[1]] == 2)
                    {
                        int keyvalue1;
                        if (IsFeijhi0(cardkeys, cardsStat, cardsDict, selectedCardList, fengRenPeiNum, out keyvalue) &&
                         IsLiandui(cardkeys, cardsStat, cardsDict, selectedCardList, fengRenPeiNum, out keyvalue1))
                        {
                            var feijiList = new List<EggCardInfo>();
                            feijiList.Add(new EggCardInfo(cardsDict[cardkeys[0]][0], fengRenPeiNum, false));
                            feijiList.Add(new EggCardInfo(cardsDict[cardkeys[0]][1], fengRenPeiNum, false));
                            feijiList.Add(new EggCardInfo(cardsDict[cardkeys[1]][0], fengRenPeiNum, false));
                            feijiList.Add(new EggCardInfo(cardsDict[cardkeys[1]][1], fengRenPeiNum, false));
                            // For the aircraft, one fengRenPei joins each plain pair, derived by %
                            // 13 from that pair's second card.
                            feijiList.Add(new EggCardInfo(cardsDict[cardkeys[0]][1] % 13, fengRenPeiNum, true));
                            feijiList.Add(new EggCardInfo(cardsDict[cardkeys[1]][1] % 13, fengRenPeiNum, true));
                            feijiList = CardCommon.GetEggCardShunziListSorted(feijiList);
                            result.Add(new EggCardGroup(feijiList, CardGroupType.AIRCRAFT_CARD, keyvalue));

                            // For the pair straight, both fengRenPei become one extra pair next to
                            // the two plain pairs, at the value
                            // GetFeijiAndLiandui2FengRenPeiFixedSortNum picks.
                            var lianduiFixedSortNum = EggCardInfo.GetOneTempServerNumBySortNum(GetFeijiAndLiandui2FengRenPeiFixedSortNum(cardkeys[0], cardkeys[1]));
                            var liandui = new List<EggCardInfo>();
                            liandui.Add(new EggCardInfo(cardsDict[cardkeys[0]][0], fengRenPeiNum, false));
                            liandui.Add(new EggCardInfo(cardsDict[cardkeys[0]][1], fengRenPeiNum, false));
                            liandui.Add(new EggCardInfo(cardsDict[cardkeys[1]][0], fengRenPeiNum, false));
                            liandui.Add(new EggCardInfo(cardsDict[cardkeys[1]][1], fengRenPeiNum, false));
                            liandui.Add(new EggCardInfo(lianduiFixedSortNum, fengRenPeiNum, true));
                            liandui.Add(new EggCardInfo(lianduiFixedSortNum, fengRenPeiNum, true));
                            liandui = CardCommon.GetEggCardShunziListSorted(liandui);
                            result.Add(new EggCardGroup(liandui, CardGroupType.LIANDUI_CARD, keyvalue1));
                        }
                    }
                }
            }
            return result;
        }
        /// <summary>
        /// Keeps the cards EggCardInfo.GetIsPureJiPaiByServerNum accepts. The CanFind* helpers and
        /// SuoPaiCardsAgainSort use these only as cards of value fengRenPeiOriginalSortNum.
        /// </summary>
        private static List<int> GetPureJiPaiList(List<int> cards, int fengRenPeiNum)
        {
            var result = new List<int>();
            if (cards != null && cards.Count > 0)
            {
                var cardsListCount = cards.Count;
                for (int i = 0; i < cardsListCount; i++)
                {
                    if (EggCardInfo.GetIsPureJiPaiByServerNum(cards[i], fengRenPeiNum))
                    {
                        result.Add(cards[i]);
                    }
                }
            }
            return result;
        }
        /// <summary>
        /// Gives the third pair's value when a jiPai pair (fengRenPeiOriginalSortNum) and a plain
        /// pair are adjacent: one above the higher of the two, or 11 when they are 12 and 13, or 2
        /// when they are 13 and 1. Examples: (7, 8) gives 9 and (7, 6) gives 8. Non-adjacent inputs
        /// give 0.
        /// </summary>
        private static int GetFeijiAndLiandui4JipaiFixedSortNum(int fengRenPeiOriginalSortNum, int cardKeys0Value)
        {
            if (fengRenPeiOriginalSortNum == 13 && cardKeys0Value == 1)
            {
                return 2;
            }
            else if (fengRenPeiOriginalSortNum == 1 && cardKeys0Value == 13)
            {
                return 2;
            }
            else if (fengRenPeiOriginalSortNum == 12 && cardKeys0Value == 13)
            {
                return 11;
            }
            else if (fengRenPeiOriginalSortNum == 13 && cardKeys0Value == 12)
            {
                return 11;
            }
            else if (cardKeys0Value - fengRenPeiOriginalSortNum == 1)
            {
                return cardKeys0Value + 1;
            }
            else if (fengRenPeiOriginalSortNum - cardKeys0Value == 1)
            {
                return fengRenPeiOriginalSortNum + 1;
            }
            return 0;
        }
        /// <summary>
        /// Gives the third pair for two adjacent plain pairs: one above the higher, so (5, 6) gives
        /// 7. The exceptions are 12 and 13, which go down to 11, and 1 and 13, which give 2. Other
        /// inputs give 0; GetAllCardGroup calls this only after IsFeijhi0 has required adjacency.
        /// </summary>
        private static int GetFeijiAndLiandui2FengRenPeiFixedSortNum(int cardKeys0Value, int cardkeys1Value)
        {
            if (cardkeys1Value == 13 && cardKeys0Value == 12)
            {
                return 11;
            }
            else if (cardkeys1Value == 13 && cardKeys0Value == 1)
            {
                return 2;
            }
            else if (cardkeys1Value - cardKeys0Value == 1)
            {
                return cardkeys1Value + 1;
            }
            return 0;
        }
        /// <summary>
        /// Appends three cards of needSortValue to resultCards and spends fengRenPei from the
        /// shared count passed by ref. Real cards come first: one real card needs two fengRenPei,
        /// two need one, and three or more use three of them. Nothing is appended on failure, and
        /// unlike CanFind2NeedSortCard a triple of fengRenPei alone is never formed.
        /// </summary>
        private static bool CanFind3NeedSortCard(Dictionary<int, List<int>> cardsDict, int fengRenPeiNum,
          List<int> pureJiPaiList, int needSortValue,
        List<int> resultCards, ref int fengRenPeiCount)
        {
            var foundCards = false;
            if (cardsDict == null)
            {
                return false;
            }
            var fengRenPeiOriginalSortNum = EggCardInfo.GetFengRenPeiOriginalSortNum(fengRenPeiNum);
            var pureJiPaiListCount = pureJiPaiList.Count;
            if (cardsDict.ContainsKey(needSortValue))
            {
                if (cardsDict[needSortValue].Count == 1)
                {
                    // Fewer than two spare fengRenPei leave this value unfilled here; the
                    // pure-jiPai path below may still complete it.
                    if (fengRenPeiCount > 1)
                    {
                        resultCards.Add(cardsDict[needSortValue][0]);
                        resultCards.Add(fengRenPeiNum);
                        resultCards.Add(fengRenPeiNum);
                        foundCards = true;
                        fengRenPeiCount = fengRenPeiCount - 2;
                    }
                }
                else if (cardsDict[needSortValue].Count == 2)
                {
                    if (fengRenPeiCount > 0)
                    {
                        resultCards.Add(cardsDict[needSortValue][0]);
                        resultCards.Add(cardsDict[needSortValue][1]);
                        resultCards.Add(fengRenPeiNum);
                        foundCards = true;
                        fengRenPeiCount = fengRenPeiCount - 1;
                    }
                }
                else
                {
                    resultCards.Add(cardsDict[needSortValue][0]);
                    resultCards.Add(cardsDict[needSortValue][1]);
                    resultCards.Add(cardsDict[needSortValue][2]);
                    foundCards = true;
                }
            }
            // Pure jiPai are used only for fengRenPeiOriginalSortNum, and only when the real-card
            // path did not complete the triple, with the same top-up rule.
            if (foundCards == false && fengRenPeiOriginalSortNum == needSortValue && pureJiPaiListCount > 0)
            {
                if (pureJiPaiListCount == 1)
                {
                    if (fengRenPeiCount > 1)
                    {
                        resultCards.Add(pureJiPaiList[0]);
                        resultCards.Add(fengRenPeiNum);
                        resultCards.Add(fengRenPeiNum);
                        foundCards = true;
                        fengRenPeiCount = fengRenPeiCount - 2;
                    }
                }
                else if (pureJiPaiListCount == 2)
                {
                    if (fengRenPeiCount > 0)
                    {
                        resultCards.Add(pureJiPaiList[0]);
                        resultCards.Add(pureJiPaiList[1]);
                        resultCards.Add(fengRenPeiNum);
                        foundCards = true;
                        fengRenPeiCount = fengRenPeiCount - 1;
                    }
                }
                else
                {
                    resultCards.Add(pureJiPaiList[0]);
                    resultCards.Add(pureJiPaiList[1]);
                    resultCards.Add(pureJiPaiList[2]);
                    foundCards = true;
                }
            }
            return foundCards;
        }
        /// <summary>
        /// Pair version of CanFind3NeedSortCard. A lone real or pure jiPai card takes one
        /// fengRenPei, two or more use two, and as a last step two spare fengRenPei form the pair
        /// by themselves. The ref count drops by what was used, so the caller's next value sees
        /// only what is left.
        /// </summary>
        private static bool CanFind2NeedSortCard(Dictionary<int, List<int>> cardsDict, int fengRenPeiNum,
          List<int> pureJiPaiList, int needSortValue,
        List<int> resultCards, ref int fengRenPeiCount)
        {
            var foundCards = false;
            if (cardsDict == null)
            {
                return false;
            }
            var fengRenPeiOriginalSortNum = EggCardInfo.GetFengRenPeiOriginalSortNum(fengRenPeiNum);
            var pureJiPaiListCount = pureJiPaiList.Count;
            if (cardsDict.ContainsKey(needSortValue))
            {
                if (cardsDict[needSortValue].Count == 1)
                {
                    if (fengRenPeiCount > 0)
                    {
                        resultCards.Add(cardsDict[needSortValue][0]);
                        resultCards.Add(fengRenPeiNum);
                        foundCards = true;
                        fengRenPeiCount = fengRenPeiCount - 1;
                    }
                }
                else
                {
                    resultCards.Add(cardsDict[needSortValue][0]);
                    resultCards.Add(cardsDict[needSortValue][1]);
                    foundCards = true;
                }
            }
            // Pure jiPai stand in only for fengRenPeiOriginalSortNum; one of them needs a
            // fengRenPei beside it.
            if (foundCards == false && fengRenPeiOriginalSortNum == needSortValue && pureJiPaiListCount > 0)
            {
                if (pureJiPaiListCount == 1)
                {
                    if (fengRenPeiCount > 0)
                    {
                        resultCards.Add(pureJiPaiList[0]);
                        resultCards.Add(fengRenPeiNum);
                        foundCards = true;
                        fengRenPeiCount = fengRenPeiCount - 1;
                    }
                }
                else
                {
                    resultCards.Add(pureJiPaiList[0]);
                    resultCards.Add(pureJiPaiList[1]);
                    foundCards = true;
                }
            }
            //不管需要2 还是3  都考虑到达到必须配对的情况
            if (foundCards == false && fengRenPeiCount > 1)
            {
                resultCards.Add(fengRenPeiNum);
                resultCards.Add(fengRenPeiNum);
                foundCards = true;
                fengRenPeiCount = fengRenPeiCount - 2;
            }
            return foundCards;
        }
        /// <summary>
        /// Single-card version: a real card of needSortValue, then a pure jiPai if needSortValue is
        /// fengRenPeiOriginalSortNum, then one fengRenPei from the count.
        /// </summary>
        private static bool CanFindANeedSortCard(Dictionary<int, List<int>> cardsDict, int fengRenPeiNum,
          List<int> pureJiPaiList, int needSortValue,
        List<int> resultCards, ref int fengRenPeiCount)
        {
            var foundCards = false;
            if (cardsDict == null)
            {
                return false;
            }
            var fengRenPeiOriginalSortNum = EggCardInfo.GetFengRenPeiOriginalSortNum(fengRenPeiNum);
            var pureJiPaiListCount = pureJiPaiList.Count;
            if (cardsDict.ContainsKey(needSortValue))
            {
                resultCards.Add(cardsDict[needSortValue][0]);
                foundCards = true;
            }
            if (foundCards == false && fengRenPeiOriginalSortNum == needSortValue && pureJiPaiListCount > 0)
            {
                resultCards.Add(pureJiPaiList[0]);
                foundCards = true;
            }
            if (foundCards == false && fengRenPeiCount > 0)
            {
                resultCards.Add(fengRenPeiNum);
                foundCards = true;
                fengRenPeiCount = fengRenPeiCount - 1;
            }
            return foundCards;
        }
        /// <summary>
        /// Like CanFindANeedSortCard, but a real or pure jiPai card must have needColor. A
        /// fengRenPei is taken regardless of colour.
        /// </summary>
        private static bool CanFindANeedSortAndColorCard(Dictionary<int, List<int>> cardsDict, int fengRenPeiNum,
          List<int> pureJiPaiList, int needSortValue, int needColor,
        List<int> resultCards, ref int fengRenPeiCount)
        {
            var foundCards = false;
            if (cardsDict == null)
            {
                return false;
            }
            var fengRenPeiOriginalSortNum = EggCardInfo.GetFengRenPeiOriginalSortNum(fengRenPeiNum);
            var pureJiPaiListCount = pureJiPaiList.Count;
            if (cardsDict.ContainsKey(needSortValue))
            {
                var cardsList = cardsDict[needSortValue];
                var cardsListCount = cardsList.Count;
                for (int i = 0; i < cardsListCount; i++)
                {
                    if (EggCardInfo.GetCardColor(cardsList[i]) == needColor)
                    {
                        resultCards.Add(cardsList[i]);
                        foundCards = true;
                        break;
                    }
                }
            }
            if (foundCards == false && fengRenPeiOriginalSortNum == needSortValue && pureJiPaiListCount > 0)
            {
                for (int i = 0; i < pureJiPaiListCount; i++)
                {
                    if (EggCardInfo.GetCardColor(pureJiPaiList[i]) == needColor)
                    {
                        resultCards.Add(pureJiPaiList[i]);
                        foundCards = true;
                        break;
                    }
                }
            }
            // The fengRenPei fallback ignores needColor, which is why IsSameColor also skips
            // fengRenPei cards.
            if (foundCards == false && fengRenPeiCount > 0)
            {
                resultCards.Add(fengRenPeiNum);
                foundCards = true;
                fengRenPeiCount = fengRenPeiCount - 1;
            }

            return foundCards;
        }

        /// <summary>
        /// Lists every group of two consecutive triples the hand can form, trying top values 13
        /// down to 1, so the result runs highest first. Each top value starts from the full
        /// fengRenPei count and a fresh list, and nothing is removed from the hand, so different
        /// groups may share cards. For example, top 9 looks for triples of 9 and 8.
        /// </summary>
        public static List<EggCardTongHuaShunGroup> GetGangbanGroups(List<int> allcards, int fengRenPeiNum)
        {
            var result = new List<EggCardTongHuaShunGroup>();
            if (allcards == null || allcards.Count < 6)
            {
                return result;
            }
            Dictionary<int, List<int>> cardsDict;
            Dictionary<int, int> cardsStat;
            List<int> cardkeys;
            DDZGuanEggCardHelperVersion2.GetCardsInfo(allcards, fengRenPeiNum, out cardsDict, out cardsStat, out cardkeys);
            // Fewer than two distinct keys cannot hold two different triples.
            if (cardkeys.Count < 2) return result;
            int fengRenPeiCount = GetFengRenPeiCount(allcards, fengRenPeiNum);
            var pureJiPaiList = GetPureJiPaiList(allcards, fengRenPeiNum);
            for (int i = 13; i >= 1; i--)
            {
                // The count is copied per top value so that fengRenPei used by one candidate group
                // stay available to the next.
                var tempfengRenPeiCount = fengRenPeiCount;
                var temptonghuaList = new List<int>();
                if (i == 1)
                {
                    // Top 1 means 13 with 1 (13 counts below 1), filled in that order; the second
                    // lookup runs only if the first succeeded.
                    if (CanFind3NeedSortCard(cardsDict, fengRenPeiNum, pureJiPaiList, 13, temptonghuaList, ref tempfengRenPeiCount))
                    {
                        CanFind3NeedSortCard(cardsDict, fengRenPeiNum, pureJiPaiList, 1, temptonghuaList, ref tempfengRenPeiCount);
                    }
                }
                else
                {
                    //直接找相连的值就好
                    for (int ii = 0; ii < 2; ii++)
                    {
                        // Stops at the first value that cannot be completed; only a list of all
                        // six cards counts below.
                        if (CanFind3NeedSortCard(cardsDict, fengRenPeiNum, pureJiPaiList, i - ii, temptonghuaList, ref tempfengRenPeiCount) == false)
                        {
                            break;
                        }
                    }
                }
                if (temptonghuaList.Count == 6)
                {
                    result.Add(new EggCardTongHuaShunGroup(temptonghuaList, i));
                }
            }
            return result;
        }

        /// <summary>
        /// Runs the same scan for three consecutive pairs, with top values 13 down to 2; top 7
        /// looks for pairs of 7, 6 and 5. Top 2 takes 13 first and then 2 and 1.
        /// CanFind2NeedSortCard lets two spare fengRenPei form a whole pair.
        /// </summary>
        public static List<EggCardTongHuaShunGroup> GetMubanGroups(List<int> allcards, int fengRenPeiNum)
        {
            var result = new List<EggCardTongHuaShunGroup>();
            if (allcards == null || allcards.Count < 6)
            {
                return result;
            }
            Dictionary<int, List<int>> cardsDict;
            Dictionary<int, int> cardsStat;
            List<int> cardkeys;
            DDZGuanEggCardHelperVersion2.GetCardsInfo(allcards, fengRenPeiNum, out cardsDict, out cardsStat, out cardkeys);
            if (cardkeys.Count < 2)
            {
                return result;
            }
            int fengRenPeiCount = GetFengRenPeiCount(allcards, fengRenPeiNum);
            var pureJiPaiList = GetPureJiPaiList(allcards, fengRenPeiNum);
            for (int i = 13; i >= 2; i--)
            {
                var tempfengRenPeiCount = fengRenPeiCount;
                var temptonghuaList = new List<int>();
                if (i == 2)
                {
                    if (CanFind2NeedSortCard(cardsDict, fengRenPeiNum, pureJiPaiList, 13, temptonghuaList, ref tempfengRenPeiCount))
                    {
                        for (int ii = 0; ii < 2; ii++)
                        {
                            if (CanFind2NeedSortCard(cardsDict, fengRenPeiNum, pureJiPaiList, i - ii, temptonghuaList, ref tempfengRenPeiCount) == false)
                            {
                                break;
                            }
                        }

                    }
                }
                else
                {
                    for (int ii = 0; ii < 3; ii++)
                    {
                        if (CanFind2NeedSortCard(cardsDict, fengRenPeiNum, pureJiPaiList, i - ii, temptonghuaList, ref tempfengRenPeiCount) == false)
                        {
                            break;
                        }
                    }
                }
                // A group is kept only when all three pairs, six cards, were found.
                if (temptonghuaList.Count == 6)
                {
                    result.Add(new EggCardTongHuaShunGroup(temptonghuaList, i));
                }
            }
            return result;
        }

        /// <summary>
        /// Builds five-card runs from top 13 down to 4, one card per value, so top 8 covers 8 down
        /// to 4. Top 4 takes 13 first and then 4 to 1. Runs that come out all in one colour are
        /// left out; GetTongHuaGroups lists runs of a given colour.
        /// </summary>
        public static List<EggCardTongHuaShunGroup> GetPureShunziGroups(List<int> allcards, int fengRenPeiNum)
        {
            var result = new List<EggCardTongHuaShunGroup>();
            if (allcards == null || allcards.Count < 5)
            {
                return result;
            }
            Dictionary<int, List<int>> cardsDict;
            Dictionary<int, int> cardsStat;
            List<int> cardkeys;
            DDZGuanEggCardHelperVersion2.GetCardsInfo(allcards, fengRenPeiNum, out cardsDict, out cardsStat, out cardkeys);
            if (cardkeys.Count < 3)
            {
                return result;
            }
            int fengRenPeiCount = GetFengRenPeiCount(allcards, fengRenPeiNum);
            var pureJiPaiList = GetPureJiPaiList(allcards, fengRenPeiNum);
            for (int i = 13; i >= 4; i--)
            {
                //剩余的逢人牌配的数量
                var tempfengRenPeiCount = fengRenPeiCount;
                //存放目前找到的牌组
                var temptonghuaList = new List<int>();

                if (i == 4)
                {
                    if (CanFindANeedSortCard(cardsDict, fengRenPeiNum, pureJiPaiList, 13, temptonghuaList, ref tempfengRenPeiCount))
                    {
                        for (int ii = 0; ii < 4; ii++)
                        {
                            if (CanFindANeedSortCard(cardsDict, fengRenPeiNum, pureJiPaiList, i - ii, temptonghuaList, ref tempfengRenPeiCount) == false)
                            {
                                break;
                            }
                        }

                    }
                }
                else
                {
                    for (int ii = 0; ii < 5; ii++)
                    {
                        if (CanFindANeedSortCard(cardsDict, fengRenPeiNum, pureJiPaiList, i - ii, temptonghuaList, ref tempfengRenPeiCount) == false)
                        {
                            break;
                        }
                    }
                }
                // IsSameColor counts fengRenPei as any colour, so a run made of one suit plus
                // fengRenPei is also excluded.
                if (temptonghuaList.Count == 5 && IsSameColor(temptonghuaList, fengRenPeiNum) == false)
                {
                    result.Add(new EggCardTongHuaShunGroup(temptonghuaList, i));
                }
            }
            return result;
        }

        /// <summary>
        /// Builds the same five-card runs restricted to one colour, scanned upward from top 4 to
        /// 13, so the result runs lowest first, unlike the other group methods. Colour is enforced
        /// card by card, while fengRenPei fill any value.
        /// </summary>
        public static List<EggCardTongHuaShunGroup> GetTongHuaGroups(List<int> allcards, int fengRenPeiNum, int color)
        {
            var result = new List<EggCardTongHuaShunGroup>();
            if (allcards == null || allcards.Count < 5)
            {
                return result;
            }
            Dictionary<int, List<int>> cardsDict;
            Dictionary<int, int> cardsStat;
            List<int> cardkeys;
            DDZGuanEggCardHelperVersion2.GetCardsInfo(allcards, fengRenPeiNum, out cardsDict, out cardsStat, out cardkeys);
            if (cardkeys.Count < 3)
            {
                return result;
            }
            int fengRenPeiCount = GetFengRenPeiCount(allcards, fengRenPeiNum);
            var pureJiPaiList = GetPureJiPaiList(allcards, fengRenPeiNum);
            for (int i = 4; i <= 13; i++)
            {
                var tempfengRenPeiCount = fengRenPeiCount;
                var temptonghuaList = new List<int>();
                if (i == 4)
                {
                    if (CanFindANeedSortAndColorCard(cardsDict, fengRenPeiNum, pureJiPaiList, 13, color, temptonghuaList, ref tempfengRenPeiCount))
                    {
                        for (int ii = 0; ii < 4; ii++)
                        {
                            if (CanFindANeedSortAndColorCard(cardsDict, fengRenPeiNum, pureJiPaiList, i - ii, color, temptonghuaList, ref tempfengRenPeiCount) == false)
                            {
                                break;
                            }
                        }

                    }
                }
                else
                {
                    for (int ii = 0; ii < 5; ii++)
                    {
                        if (CanFindANeedSortAndColorCard(cardsDict, fengRenPeiNum, pureJiPaiList, i - ii, color, temptonghuaList, ref tempfengRenPeiCount) == false)
                        {
                            break;
                        }
                    }
                }
                if (temptonghuaList.Count == 5)
                {
                    result.Add(new EggCardTongHuaShunGroup(temptonghuaList, i));
                }
            }
            return result;
        }
        //由飞机带连对  拆分成 连对  当飞机的第一个牌不是连续性的时候使用  outValue当前为需要朝右移动第几位 
        private static int GetFixedLianduiTempCardsSortNumNotContinue(int fengRenPeiOriginalSortNum, int outValue, int cardKeys0Value)
        {
            if (fengRenPeiOriginalSortNum == 13 && cardKeys0Value == 12)
            {
                return outValue - 2;
            }
            else if (fengRenPeiOriginalSortNum == 12 && cardKeys0Value == 13)
            {
                return outValue - 2;
            }
            else if (fengRenPeiOriginalSortNum == 1 && cardKeys0Value == 13)
            {
                return outValue;
            }
            else if (fengRenPeiOriginalSortNum == 2 && cardKeys0Value == 13)
            {
                return outValue - 1;
            }
            else if (outValue - cardKeys0Value == 0)
            {
                return outValue - 1;
            }
            else if (outValue - cardKeys0Value == 1)
            {
                return outValue;
            }
            else if (outValue - cardKeys0Value == 2)
            {
                if (outValue == fengRenPeiOriginalSortNum)
                {
                    return outValue - 1;
                }
                return outValue;
            }
            return 0;
        }
        /// <summary>
        /// Produces the list to send for a play: the cards that are not fengRenPei, followed by
        /// each fengRenPei rewritten by EggCardInfo.GetFenRenPeiSendServerNum to the value it
        /// fills. cardType uses the same numbers as the CARD_TYPE constants. Plays with three or
        /// more fengRenPei, or shapes no case matches, get no rewritten entries.
        /// </summary>
        public static List<int> GetSendCardList(List<int> cards, int cardType, int fengRenPeiNum, int cardvalue)
        {
            var result = new List<int>();
            if (cards == null || cards.Count == 0)
            {
                return result;
            }
            var fengREnPeiCount = GetFengRenPeiCount(cards, fengRenPeiNum);
            // With no fengRenPei the method returns the caller's own list, not a copy.
            if (fengREnPeiCount == 0)
            {
                return cards;
            }
            var cardscount = cards.Count;
            for (int ii = 0; ii < cardscount; ii++)
            {
                // Server numbers 54 to 66 are rewritten in place through
                // EggCardInfo.GetFixedServerNum, so the caller's list changes and the GetCardsInfo
                // call below sees the rewritten numbers.
                if (cards[ii] > 53 && cards[ii] < 67)
                {
                    cards[ii] = EggCardInfo.GetFixedServerNum(cards[ii]);
                }
                if (cards[ii] != fengRenPeiNum)
                {
                    result.Add(cards[ii]);
                }
            }
            Dictionary<int, List<int>> cardsDict;
            Dictionary<int, int> cardsStat;
            List<int> cardkeys;
            // The key views are built from the full list, fengRenPei included, so cardkeys may end
            // with 14.
            DDZGuanEggCardHelperVersion2.GetCardsInfo(cards, fengRenPeiNum, out cardsDict, out cardsStat, out cardkeys);
            var pureJiPaiList = GetPureJiPaiList(cards, fengRenPeiNum);
            var pureJiPaiCount = pureJiPaiList.Count;
            // noIndex is fengRenPeiOriginalSortNum, used when a fengRenPei joins cards of that
            // value.
            var noIndex = EggCardInfo.GetFengRenPeiOriginalSortNum(fengRenPeiNum);
            if (fengREnPeiCount == 1)
            {
                switch (cardType)
                {
                    // A single fengRenPei is sent with sort -1, and the rest of the list is
                    // ignored.
                    case 1:
                        var fengrenpeiSort = EggCardInfo.GetFenRenPeiSendServerNum(fengRenPeiNum, -1);
                        return new List<int>() { { fengrenpeiSort } };
                    case 2:
                    case 3:
                    case 13:
                        // Pair, triple or bomb: with one key, the other cards all sit in bucket 14
                        // and the fengRenPei takes fengRenPeiOriginalSortNum; with two keys, it
                        // takes the plain key cardkeys[0].
                        if (cardkeys.Count == 1)
                        {
                            var peisortNum = EggCardInfo.GetFenRenPeiSendServerNum(fengRenPeiNum, noIndex);
                            result.Add(peisortNum);
                        }
                        else if (cardkeys.Count == 2)
                        {
                            var peisortNum = EggCardInfo.GetFenRenPeiSendServerNum(fengRenPeiNum, cardkeys[0]);
                            result.Add(peisortNum);
                        }
                        break;
                    case 5:
                        // Triple with pair and one fengRenPei on two keys: a bucket of three, or a
                        // plain triple, means the fengRenPei takes fengRenPeiOriginalSortNum. A
                        // bucket of four means it joins the plain single.
                        if (cardkeys.Count == 2)
                        {
                            if (cardsStat[cardkeys[1]] == 3)
                            {
                                var peisortNum = EggCardInfo.GetFenRenPeiSendServerNum(fengRenPeiNum, noIndex);
                                result.Add(peisortNum);
                            }
                            else if (cardsStat[cardkeys[1]] == 4)
                            {
                                var peisortNum = EggCardInfo.GetFenRenPeiSendServerNum(fengRenPeiNum, cardkeys[0]);
                                result.Add(peisortNum);
                            }
                            else if (cardsStat[cardkeys[0]] == 3)
                            {
                                var peisortNum = EggCardInfo.GetFenRenPeiSendServerNum(fengRenPeiNum, noIndex);
                                result.Add(peisortNum);
                            }
                        }
                        else if (cardkeys.Count == 3)
                        {
                            // On three keys the fengRenPei joins whichever plain key is short: a
                            // single next to a triple, or the higher of two pairs. A 2/2 split
                            // therefore gives a triple of cardkeys[1], matching IsSanDaiDui.
                            if (cardsStat[cardkeys[1]] == 3)
                            {
                                var peisortNum = EggCardInfo.GetFenRenPeiSendServerNum(fengRenPeiNum, cardkeys[0]);
                                result.Add(peisortNum);
                            }
                            else if (cardsStat[cardkeys[0]] == 3)
                            {
                                var peisortNum = EggCardInfo.GetFenRenPeiSendServerNum(fengRenPeiNum, cardkeys[1]);
                                result.Add(peisortNum);
                            }
                            else if (cardsStat[cardkeys[1]] == 2)
                            {
                                var peisortNum = EggCardInfo.GetFenRenPeiSendServerNum(fengRenPeiNum, cardkeys[1]);
                                result.Add(peisortNum);
                            }
                            else if (cardsStat[cardkeys[0]] == 2)
                            {
                                var peisortNum = EggCardInfo.GetFenRenPeiSendServerNum(fengRenPeiNum, cardkeys[0]);
                                result.Add(peisortNum);
                            }
                        }
                        break;
                    case 6:
                    case 15:
                        // Straights with one fengRenPei: GetShunziLackSort finds the missing
                        // value, and 0 means none was found, so nothing is added.
                        if (cardkeys.Count == 4 || cardkeys.Count == 5)
                        {
                            var sort = GetShunziLackSort(cardkeys, cardvalue, fengRenPeiNum, pureJiPaiCount);
                            if (sort > 0)
                            {
                                var peisortNum = EggCardInfo.GetFenRenPeiSendServerNum(fengRenPeiNum, sort);
                                result.Add(peisortNum);
                            }
                        }
                        break;
                    case 7:
                        // Pair straight with one fengRenPei: GetMubanLackSort finds the value left
                        // with one card. For four keys it is told not to pick
                        // fengRenPeiOriginalSortNum through the single-count 14 entry.
                        if (cardkeys.Count == 3)
                        {
                            var sort = GetMubanLackSort(cardkeys, cardsStat, cardvalue, fengRenPeiNum, pureJiPaiCount);
                            if (sort > 0)
                            {
                                var peisortNum = EggCardInfo.GetFenRenPeiSendServerNum(fengRenPeiNum, sort);
                                result.Add(peisortNum);
                            }
                        }
                        else if (cardkeys.Count == 4)
                        {
                            var sort = GetMubanLackSort(cardkeys, cardsStat, cardvalue, fengRenPeiNum, pureJiPaiCount, false);
                            if (sort > 0)
                            {
                                var peisortNum = EggCardInfo.GetFenRenPeiSendServerNum(fengRenPeiNum, sort);
                                result.Add(peisortNum);
                            }
                        }
                        break;
                    case 8:
                        // Triple straight with one fengRenPei: GetGangbanLackSort finds the triple
                        // that is still one card short.
                        if (cardkeys.Count == 2 || cardkeys.Count == 3)
                        {
                            var sort = GetGangbanLackSort(cardkeys, cardsStat, cardvalue, fengRenPeiNum, pureJiPaiCount);
                            if (sort > 0)
                            {
                                var peisortNum = EggCardInfo.GetFenRenPeiSendServerNum(fengRenPeiNum, sort);
                                result.Add(peisortNum);
                            }
                        }
                        break;
                }
            }
            else if (fengREnPeiCount == 2)
            {
                // Two fengRenPei: each case adds two rewritten entries, one per fengRenPei.
                switch (cardType)
                {
                    case 2:
                        {
                            var peisortNum = EggCardInfo.GetFenRenPeiSendServerNum(fengRenPeiNum, noIndex);

                            result.Add(peisortNum);
                            result.Add(peisortNum);
                        }
                        break;
                    case 3:
                    case 13:
                        // Triple or bomb: both fengRenPei take fengRenPeiOriginalSortNum when
                        // every card is in bucket 14, or the plain key cardkeys[0] on two keys.
                        if (cardkeys.Count == 1)
                        {
                            var peisortNum = EggCardInfo.GetFenRenPeiSendServerNum(fengRenPeiNum, noIndex);
                            result.Add(peisortNum);
                            result.Add(peisortNum);
                        }
                        else if (cardkeys.Count == 2)
                        {
                            var peisortNum = EggCardInfo.GetFenRenPeiSendServerNum(fengRenPeiNum, cardkeys[0]);
                            result.Add(peisortNum);
                            result.Add(peisortNum);
                        }
                        break;
                    case 5:
                        if (cardkeys.Count == 2)
                        {
                            // Triple with pair, two fengRenPei, two keys: a bucket of four beside
                            // a plain single sends one fengRenPei as fengRenPeiOriginalSortNum and
                            // one as the single's value. A bucket of three beside a plain pair
                            // sends both as fengRenPeiOriginalSortNum.
                            if (cardkeys[1] == 14)
                            {
                                if (cardsStat[cardkeys[1]] == 4 && cardsStat[cardkeys[0]] == 1)
                                {
                                    var peisortNum = EggCardInfo.GetFenRenPeiSendServerNum(fengRenPeiNum, noIndex);
                                    result.Add(peisortNum);
                                    peisortNum = EggCardInfo.GetFenRenPeiSendServerNum(fengRenPeiNum, cardkeys[0]);
                                    result.Add(peisortNum);
                                }
                                else if (cardsStat[cardkeys[1]] == 3 && cardsStat[cardkeys[0]] == 2)
                                {
                                    var peisortNum = EggCardInfo.GetFenRenPeiSendServerNum(fengRenPeiNum, noIndex);
                                    result.Add(peisortNum);
                                    result.Add(peisortNum);
                                }
                            }
                        }
                        else if (cardkeys.Count == 3)
                        {
                            // Three keys: a joker pair on top means both fengRenPei join the plain
                            // single as its triple. A plain single in cardkeys[1] takes both, and
                            // a pair in cardkeys[1] takes one while cardkeys[0] takes the other.
                            if ((cardkeys[2] == (int)CardAttribute.LITTLE_JOKER_16 || cardkeys[2] == (int)CardAttribute.BIG_JOKER_15) &&
                              cardsStat[cardkeys[2]] == 2)
                            {
                                //三个中有一个大王或者小王的情况 逢配是大小王时的特殊情况
                                var peisortNum = EggCardInfo.GetFenRenPeiSendServerNum(fengRenPeiNum, cardkeys[0]);
                                result.Add(peisortNum);
                                result.Add(peisortNum);
                            }
                            else if (cardsStat[cardkeys[1]] == 1)
                            {
                                var peisortNum = EggCardInfo.GetFenRenPeiSendServerNum(fengRenPeiNum, cardkeys[1]);
                                result.Add(peisortNum);
                                result.Add(peisortNum);
                            }
                            else if (cardsStat[cardkeys[1]] == 2)
                            {
                                var peisortNum = EggCardInfo.GetFenRenPeiSendServerNum(fengRenPeiNum, cardkeys[1]);
                                result.Add(peisortNum);
                                peisortNum = EggCardInfo.GetFenRenPeiSendServerNum(fengRenPeiNum, cardkeys[0]);
                                result.Add(peisortNum);
                            }
                        }
                        break;
                    case 6:
                    case 15:
                        // Straights with two fengRenPei: Get2ShunziLackSort returns the two
                        // missing values, read as sorts[0] and sorts[1].
                        if (cardkeys.Count == 3 || cardkeys.Count == 4)
                        {
                            var sorts = Get2ShunziLackSort(cardkeys, cardvalue, fengRenPeiNum, pureJiPaiCount);
                            var peisortNum = EggCardInfo.GetFenRenPeiSendServerNum(fengRenPeiNum, sorts[0]);
                            result.Add(peisortNum);
                            peisortNum = EggCardInfo.GetFenRenPeiSendServerNum(fengRenPeiNum, sorts[1]);
                            result.Add(peisortNum);
                        }
                        break;
                    case 7:
                        // Pair straights and triple straights follow the same pattern, through
                        // Get2MubanLackSort and Get2GangbanLackSort.
                        if (cardkeys.Count == 3 || cardkeys.Count == 2 || cardkeys.Count == 4)
                        {
                            var sorts = Get2MubanLackSort(cardkeys, cardsStat, cardvalue, fengRenPeiNum, pureJiPaiCount);
                            var peisortNum = EggCardInfo.GetFenRenPeiSendServerNum(fengRenPeiNum, sorts[0]);
                            result.Add(peisortNum);
                            peisortNum = EggCardInfo.GetFenRenPeiSendServerNum(fengRenPeiNum, sorts[1]);
                            result.Add(peisortNum);
                        }
                        break;
                    case 8:
                        if (cardkeys.Count == 2 || cardkeys.Count == 3)
                        {
                            var sorts = Get2GangbanLackSort(cardkeys, cardsStat, cardvalue, fengRenPeiNum, pureJiPaiCount);
                            var peisortNum = EggCardInfo.GetFenRenPeiSendServerNum(fengRenPeiNum, sorts[0]);
                            result.Add(peisortNum);
                            peisortNum = EggCardInfo.GetFenRenPeiSendServerNum(fengRenPeiNum, sorts[1]);
                            result.Add(peisortNum);
                        }
                        break;
                }
            }
            return result;
        }

        /// <summary>
        /// Finds two values for the two fengRenPei in a triple straight topped by cardvalue. The
        /// top triple is filled first, then cardvalue - 1, or 13 when cardvalue is 1. Example: dict
        /// {9:2, 8:2} with cardvalue 9 gives [9, 8].
        /// </summary>
        private static List<int> Get2GangbanLackSort(List<int> cardkeys, Dictionary<int, int> cardsStatDict, int cardvalue, int fengRenPeiNum, int pureJiPaiCount)
        {
            var dict = new Dictionary<int, int>();
            var noIndex = EggCardInfo.GetFengRenPeiOriginalSortNum(fengRenPeiNum);
            var cardkeysCount = cardkeys.Count;
            for (int i = 0; i < cardkeysCount; i++)
            {
                if (cardkeys[i] == 14)
                {
                    // Bucket 14 is recorded as fengRenPeiOriginalSortNum with the number of pure
                    // jiPai, which leaves the fengRenPei themselves out of the counts since they
                    // are what this method places.
                    dict.Add(noIndex, pureJiPaiCount);
                }
                else
                {
                    dict.Add(cardkeys[i], cardsStatDict[cardkeys[i]]);
                }
            }
            var lackNum = 2;
            var result = new List<int>();
            if (dict[cardvalue] == 1)
            {
                result.Add(cardvalue);
                result.Add(cardvalue);
                lackNum = lackNum - 2;
            }
            else if (dict[cardvalue] == 2)
            {
                result.Add(cardvalue);
                lackNum--;
            }
            // Each pass tries the partner triple: a count of 1 takes both remaining values at
            // once, and a count of 2 takes one.
            while (lackNum > 0)
            {
                if (cardvalue == 1)
                {
                    if (dict[13] == 1)
                    {
                        result.Add(13);
                        result.Add(13);
                        lackNum = lackNum - 2;
                    }
                    else if (dict[13] == 2)
                    {
                        result.Add(13);
                        lackNum--;
                    }
                }
                else
                {
                    if (dict[cardvalue - 1] == 1)
                    {
                        result.Add(cardvalue - 1);
                        result.Add(cardvalue - 1);
                        lackNum = lackNum - 2;
                    }
                    else if (dict[cardvalue - 1] == 2)
                    {
                        result.Add(cardvalue - 1);
                        lackNum--;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Finds two values for a pair straight topped by cardvalue. dict holds the plain counts,
        /// plus fengRenPeiOriginalSortNum with the bucket-14 count only when pure jiPai exist. The
        /// top pair is completed first, then values below it: for cardvalue 2 that is 13 and then
        /// 1, otherwise cardvalue - 2 and cardvalue - 1, lowest first.
        /// </summary>
        private static List<int> Get2MubanLackSort(List<int> cardkeys, Dictionary<int, int> cardsStatDict, int cardvalue, int fengRenPeiNum, int pureJiPaiCount)
        {
            var dict = new Dictionary<int, int>();
            var noIndex = EggCardInfo.GetFengRenPeiOriginalSortNum(fengRenPeiNum);
            var cardkeysCount = cardkeys.Count;
            for (int i = 0; i < cardkeysCount; i++)
            {
                if (cardkeys[i] == 14)
                {
                    if (pureJiPaiCount > 0)
                    {
                        dict.Add(noIndex, cardsStatDict[14]);
                    }
                }
                else
                {
                    dict.Add(cardkeys[i], cardsStatDict[cardkeys[i]]);
                }
            }
            var lackNum = 2;
            var result = new List<int>();
            // A missing top value takes both fengRenPei as a whole pair, and a value held once
            // takes one.
            if (dict.ContainsKey(cardvalue) == false)
            {
                result.Add(cardvalue);
                result.Add(cardvalue);
                lackNum = lackNum - 2;
            }
            else if (dict[cardvalue] == 1)
            {
                result.Add(cardvalue);
                lackNum--;
            }
            while (lackNum > 0)
            {
                if (cardvalue == 2)
                {
                    if (dict.ContainsKey(13) == false)
                    {
                        result.Add(13);
                        result.Add(13);
                        lackNum = lackNum - 2;
                    }
                    else if (dict[13] == 1)
                    {
                        result.Add(13);
                        lackNum--;
                    }
                    else if (dict.ContainsKey(1) == false)
                    {
                        result.Add(1);
                        result.Add(1);
                        lackNum = lackNum - 2;
                    }
                    else if (dict[1] == 1)
                    {
                        result.Add(1);
                        lackNum--;
                    }
                    continue;
                }
                else
                {
                    // Each pass adds one or two values and updates dict so the next pass moves on.
                    // Example: cardvalue 7 with dict {7:2, 6:1, 5:1} gives 5 on the first pass and
                    // 6 on the second.
                    for (int ii = cardvalue - 2; ii < cardvalue; ii++)
                    {
                        if (dict.ContainsKey(ii) == false)
                        {
                            result.Add(ii);
                            result.Add(ii);
                            lackNum = lackNum - 2;
                            break;
                        }
                        else if (dict[ii] == 1)
                        {
                            dict[ii] = dict[ii] + 1;
                            result.Add(ii);
                            lackNum--;
                            break;
                        }
                        else if (dict[ii] == 3)
                        {
                            dict[ii] = dict[ii] - 1;
                            result.Add(ii);
                            lackNum--;
                            break;
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Finds two missing values for a five-card straight topped by cardvalue. The present
        /// values are the plain keys, plus fengRenPeiOriginalSortNum when exactly one pure jiPai is
        /// present. cardvalue itself comes first if absent, then the lowest missing values from
        /// cardvalue - 4 upward, or for cardvalue 4 the value 13 and then 1 to 3. Example: present
        /// [5,7,9] with cardvalue 9 gives [6, 8].
        /// </summary>
        private static List<int> Get2ShunziLackSort(List<int> cardkeys, int cardvalue, int fengRenPeiNum, int pureJiPaiCount)
        {
            var dict = new List<int>();
            var noIndex = EggCardInfo.GetFengRenPeiOriginalSortNum(fengRenPeiNum);
            var cardkeysCount = cardkeys.Count;
            for (int i = 0; i < cardkeysCount; i++)
            {
                if (pureJiPaiCount == 1 && cardkeys[i] == 14 && dict.IndexOf(noIndex) == -1)
                {
                    dict.Add(noIndex);
                }
                else if (pureJiPaiCount == 1 && cardkeys[i] != 14)
                {
                    dict.Add(cardkeys[i]);
                }
                else if (pureJiPaiCount == 0 && cardkeys[i] != 14)
                {
                    dict.Add(cardkeys[i]);
                }
            }
            dict.Sort();
            var lackNum = 2;
            var result = new List<int>();
            if (dict.IndexOf(cardvalue) == -1)
            {
                dict.Add(cardvalue);
                result.Add(cardvalue);
                lackNum--;
            }
            // Each found value is added to dict so the next pass looks past it.
            while (lackNum > 0)
            {
                if (cardvalue == 4)
                {
                    if (dict.IndexOf(13) == -1)
                    {
                        dict.Add(13);
                        result.Add(13);
                        lackNum--;
                    }
                    else
                    {
                        for (int i = 1; i < 4; i++)
                        {
                            if (dict.IndexOf(i) == -1)
                            {
                                dict.Add(i);
                                result.Add(i);
                                lackNum--;
                                break;
                            }
                        }
                    }
                }
                else
                {
                    for (int i = cardvalue - 4; i < cardvalue; i++)
                    {
                        if (dict.IndexOf(i) == -1)
                        {
                            dict.Add(i);
                            result.Add(i);
                            lackNum--;
                            break;
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Finds one value for the single fengRenPei in a triple straight topped by cardvalue:
        /// cardvalue if absent, then its partner below (13 when cardvalue is 1) if absent.
        /// Otherwise it takes the first key met with exactly two cards, read as
        /// fengRenPeiOriginalSortNum when that key is 14. Failing that, it returns
        /// fengRenPeiOriginalSortNum when two pure jiPai exist, and 0 means none.
        /// </summary>
        private static int GetGangbanLackSort(List<int> cardkeys, Dictionary<int, int> cardsStatDict, int cardvalue, int fengRenPeiNum, int pureJiPaiCount)
        {
            var dict = new List<int>();
            var noIndex = EggCardInfo.GetFengRenPeiOriginalSortNum(fengRenPeiNum);
            var cardkeysCount = cardkeys.Count;
            for (int i = 0; i < cardkeysCount; i++)
            {
                if (cardkeys[i] == 14 && dict.IndexOf(noIndex) == -1)
                {
                    dict.Add(noIndex);
                }
                else if (dict.IndexOf(cardkeys[i]) == -1 && cardkeys[i] != 14)
                {
                    dict.Add(cardkeys[i]);
                }
            }
            dict.Sort();
            if (dict.IndexOf(cardvalue) == -1)
            {
                return cardvalue;
            }
            else
            {
                if (cardvalue == 1)
                {
                    if (dict.IndexOf(13) == -1)
                    {
                        return 13;
                    }
                }
                else
                {
                    if (dict.IndexOf(cardvalue - 1) == -1)
                    {
                        return cardvalue - 1;
                    }
                }

            }
            // Both triples' values are present, so the fengRenPei completes whichever value holds
            // only two cards.
            foreach (var item in cardsStatDict)
            {
                if (item.Value == 2)
                {

                    if (item.Key == 14)
                    {
                        return noIndex;
                    }
                    else
                    {
                        return item.Key;
                    }
                }
            }
            if (pureJiPaiCount == 2)
            {
                return noIndex;
            }
            return 0;
        }
        /// <summary>
        /// Finds one value for the single fengRenPei in a pair straight: cardvalue if absent, then
        /// for cardvalue 2 the value 13 or 1, otherwise cardvalue - 2 or cardvalue - 1. Failing
        /// those, it takes the first key with one card, where 14 maps to fengRenPeiOriginalSortNum
        /// unless returnValueCanJipai is false, and then a lone pure jiPai; 0 means none.
        /// </summary>
        private static int GetMubanLackSort(List<int> cardkeys, Dictionary<int, int> cardsStatDict, int cardvalue, int fengRenPeiNum, int pureJiPaiCount, bool returnValueCanJipai = true)
        {
            var dict = new List<int>();
            var noIndex = EggCardInfo.GetFengRenPeiOriginalSortNum(fengRenPeiNum);
            var cardkeysCount = cardkeys.Count;
            for (int i = 0; i < cardkeysCount; i++)
            {
                if (cardkeys[i] == 14 && dict.IndexOf(noIndex) == -1)
                {
                    dict.Add(noIndex);
                }
                else if (dict.IndexOf(cardkeys[i]) == -1 && cardkeys[i] != 14)
                {
                    dict.Add(cardkeys[i]);
                }
            }
            dict.Sort();
            if (dict.IndexOf(cardvalue) == -1)
            {
                return cardvalue;
            }
            else
            {
                if (cardvalue == 2)
                {
                    if (dict.IndexOf(13) == -1)
                    {
                        return 13;
                    }
                    else if (dict.IndexOf(1) == -1)
                    {
                        return 1;
                    }
                }
                else
                {
                    for (int i = cardvalue - 2; i < cardvalue; i++)
                    {
                        if (dict.IndexOf(i) == -1)
                        {
                            return i;
                        }
                    }
                }
            }
            foreach (var item in cardsStatDict)
            {
                if (item.Value == 1)
                {

                    if (item.Key == 14)
                    {
                        // With returnValueCanJipai false, a single card in bucket 14 is skipped,
                        // so a plain value with one card is chosen instead.
                        if (returnValueCanJipai == false)
                        {
                            continue;
                        }
                        return noIndex;
                    }
                    else
                    {
                        return item.Key;
                    }
                }
            }
            if (pureJiPaiCount == 1 && returnValueCanJipai == true)
            {
                return noIndex;
            }
            return 0;
        }

        /// <summary>
        /// Finds one missing value for a straight topped by cardvalue, building the present-value
        /// list the same way as Get2ShunziLackSort. Example: present [4,5,7,8] with cardvalue 8
        /// gives 6. cardvalue 4 looks at 13 first, then 1 to 3.
        /// </summary>
        private static int GetShunziLackSort(List<int> cardkeys, int cardvalue, int fengRenPeiNum, int pureJiPaiCount)
        {
            var dict = new List<int>();
            var noIndex = EggCardInfo.GetFengRenPeiOriginalSortNum(fengRenPeiNum);
            var cardkeysCount = cardkeys.Count;
            for (int i = 0; i < cardkeysCount; i++)
            {
                if (pureJiPaiCount == 1 && cardkeys[i] == 14 && dict.IndexOf(noIndex) == -1)
                {
                    dict.Add(noIndex);
                }
                else if (pureJiPaiCount == 1 && cardkeys[i] != 14)
                {
                    dict.Add(cardkeys[i]);
                }
                else if (pureJiPaiCount == 0 && cardkeys[i] != 14)
                {
                    dict.Add(cardkeys[i]);
                }
            }
            dict.Sort();
            if (dict.IndexOf(cardvalue) == -1)
            {
                return cardvalue;
            }
            else
            {
                if (cardvalue == 4)
                {
                    if (dict.IndexOf(13) == -1)
                    {
                        return 13;
                    }
                    else
                    {
                        for (int i = 1; i < 4; i++)
                        {
                            if (dict.IndexOf(i) == -1)
                            {
                                return i;
                            }
                        }
                    }
                }
                else
                {
                    for (int i = cardvalue - 4; i < cardvalue; i++)
                    {
                        if (dict.IndexOf(i) == -1)
                        {
                            return i;
                        }
                    }
                }
            }
            return 0;
        }
        /// <summary>
        /// Applies the same in-place rewrite of server numbers 54 to 66 as GetSendCardList,
        /// changing the caller's list.
        /// </summary>
        public static void ConvertServerCardNumToLocal(List<int> cards)
        {
            if (cards == null || cards.Count == 0)
            {
                return;
            }
            var cardscount = cards.Count;
            for (int ii = 0; ii < cardscount; ii++)
            {
                if (cards[ii] > 53 && cards[ii] < 67)
                {
                    cards[ii] = EggCardInfo.GetFixedServerNum(cards[ii]);
                }
            }
        }
        /// <summary>
        /// Reorders played cards for display by type, using GetOutCardsInfo, which takes no
        /// fengRenPeiNum. Triple with pair puts the triple first. Straights and pair straights run
        /// from high to low, except that a run with 13 below 1 puts 13 last. Triple straights put
        /// the higher triple first, except that 1 comes before 13. Other types return the same list
        /// instance, and a listed type with an unexpected key count returns an empty list.
        /// </summary>
        public static List<int> OutCardsAgainSort(List<int> outsortcards, int outCardType)
        {
            var result = new List<int>();
            switch (outCardType)
            {
                case CARD_TYPE_TRIPLE_WITH_PAIR:
                    // These locals are declared under the first case but are in scope for the
                    // whole switch, and each case assigns them again through the out parameters.
                    Dictionary<int, List<int>> cardsDict;
                    Dictionary<int, int> cardsStat;
                    List<int> cardkeys;
                    DDZGuanEggCardHelperVersion2.GetOutCardsInfo(outsortcards, out cardsDict, out cardsStat, out cardkeys);
                    if (cardkeys.Count == 2)
                    {
                        if (cardsStat[cardkeys[0]] == 3 && cardsStat[cardkeys[1]] == 2)
                        {
                            result.AddRange(cardsDict[cardkeys[0]]);
                            result.AddRange(cardsDict[cardkeys[1]]);
                        }
                        else if (cardsStat[cardkeys[0]] == 2 && cardsStat[cardkeys[1]] == 3)
                        {
                            result.AddRange(cardsDict[cardkeys[1]]);
                            result.AddRange(cardsDict[cardkeys[0]]);
                        }
                    }
                    break;
                case CARD_TYPE_STRAIGHT:
                case CARD_TYPE_STRAIGHT_FLUSH:
                    DDZGuanEggCardHelperVersion2.GetOutCardsInfo(outsortcards, out cardsDict, out cardsStat, out cardkeys);
                    if (cardkeys.Count == 5)
                    {
                        // Keys [1,2,3,4,13] come out as 4,3,2,1 and then 13, because 13 counts
                        // below 1 in this run.
                        if (cardkeys[4] == 13 && cardkeys[3] == 4)
                        {
                            for (int i = 3; i > -1; i--)
                            {
                                result.AddRange(cardsDict[cardkeys[i]]);
                            }
                            result.AddRange(cardsDict[cardkeys[4]]);
                        }
                        else
                        {
                            for (int i = 4; i > -1; i--)
                            {
                                result.AddRange(cardsDict[cardkeys[i]]);
                            }
                        }
                    }
                    break;
                case CARD_TYPE_PAIR_STRAIGHT:
                    DDZGuanEggCardHelperVersion2.GetOutCardsInfo(outsortcards, out cardsDict, out cardsStat, out cardkeys);
                    if (cardkeys.Count == 3)
                    {
                        // Keys [1,2,13] come out as the 2s, then the 1s, then the 13s.
                        if (cardkeys[2] == 13 && cardkeys[1] == 2)
                        {
                            for (int i = 1; i > -1; i--)
                            {
                                result.AddRange(cardsDict[cardkeys[i]]);
                            }
                            result.AddRange(cardsDict[cardkeys[2]]);
                        }
                        else
                        {
                            for (int i = 2; i > -1; i--)
                            {
                                result.AddRange(cardsDict[cardkeys[i]]);
                            }
                        }
                    }
                    break;
                case CARD_TYPE_TRIPLE_STRAIGHT:
                    DDZGuanEggCardHelperVersion2.GetOutCardsInfo(outsortcards, out cardsDict, out cardsStat, out cardkeys);
                    if (cardkeys.Count == 2)
                    {
                        // Keys [1,13] put the 1s first, since 1 is the top of that run; any other
                        // pair of keys puts the higher key first.
                        if (cardkeys[1] == 13 && cardkeys[0] == 1)
                        {
                            result.AddRange(cardsDict[cardkeys[0]]);
                            result.AddRange(cardsDict[cardkeys[1]]);
                        }
                        else
                        {
                            for (int i = 1; i > -1; i--)
                            {
                                result.AddRange(cardsDict[cardkeys[i]]);
                            }
                        }
                    }
                    break;
                default:
                    result = outsortcards;
                    break;
            }
            return result;
        }
        /// <summary>
        /// Rebuilds a displayed play in order with each fengRenPei placed at the value it fills,
        /// using real cards first, pure jiPai for fengRenPeiOriginalSortNum, and fengRenPei from a
        /// running count. cardvalue is the play's key. When the rebuilt list does not reach the
        /// play's size, the input list is returned unchanged.
        /// </summary>
        public static List<EggCardInfo> SuoPaiCardsAgainSort(List<EggCardInfo> suoPaiCards, int outCardType, int fengRenPeiNum, int cardvalue)
        {
            var outCardList = new List<int>();
            for (int i = 0; i < suoPaiCards.Count; i++)
            {
                outCardList.Add(suoPaiCards[i].ServerNum);
            }
            var resultList = new List<EggCardInfo>();
            var fengRenPeiCount = GetFengRenPeiCount(outCardList, fengRenPeiNum);
            var pureJipai = GetPureJiPaiList(outCardList, fengRenPeiNum);
            var noIndex = EggCardInfo.GetFengRenPeiOriginalSortNum(fengRenPeiNum);
            if (outCardType == CARD_TYPE_STRAIGHT || outCardType == CARD_TYPE_STRAIGHT_FLUSH)
            {
                Dictionary<int, List<int>> cardsDict;
                Dictionary<int, int> cardsStat;
                List<int> cardkeys;
                DDZGuanEggCardHelperVersion2.GetCardsInfo(outCardList, fengRenPeiNum, out cardsDict, out cardsStat, out cardkeys);
                // cardvalue 4 means 13 sits below 1, so positions 4 down to 1 are filled first and
                // then 13. Each position takes a real card, else a pure jiPai at
                // fengRenPeiOriginalSortNum, else a fengRenPei.
                if (cardvalue == 4)
                {

                    for (int i = 4; i >= 1; i--)
                    {
                        if (cardsDict.ContainsKey(i))
                        {
                            resultList.Add(new EggCardInfo(cardsDict[i][0], fengRenPeiNum, false));
                        }
                        else if (noIndex == i && pureJipai.Count > 0)
                        {
                            resultList.Add(new EggCardInfo(pureJipai[0], fengRenPeiNum, false));
                        }
                        else if (fengRenPeiCount > 0)
                        {
                            resultList.Add(new EggCardInfo(fengRenPeiNum, fengRenPeiNum, false));
                            fengRenPeiCount--;
                        }
                    }
                    if (cardsDict.ContainsKey(13))
                    {
                        resultList.Add(new EggCardInfo(cardsDict[13][0], fengRenPeiNum, false));
                    }
                    else if (noIndex == 13 && pureJipai.Count > 0)
                    {
                        resultList.Add(new EggCardInfo(pureJipai[0], fengRenPeiNum, false));
                    }
                    else if (fengRenPeiCount > 0)
                    {
                        resultList.Add(new EggCardInfo(fengRenPeiNum, fengRenPeiNum, false));
                        fengRenPeiCount--;
                    }
                }
                else
                {
                    //不是 4 开头的情况下，他们都是连续的，依次往前差出4个数即可代表顺子
                    for (int i = cardvalue; i >= cardvalue - 4; i--)
                    {
                        // For any other top, the five positions run from cardvalue down to
                        // cardvalue - 4 under the same real, pure jiPai, fengRenPei order.
                        if (cardsDict.ContainsKey(i))
                        {
                            resultList.Add(new EggCardInfo(cardsDict[i][0], fengRenPeiNum, false));
                        }
                        else if (noIndex == i && pureJipai.Count > 0)
                        {
                            resultList.Add(new EggCardInfo(pureJipai[0], fengRenPeiNum, false));
                        }
                        else if (fengRenPeiCount > 0)
                        {
                            resultList.Add(new EggCardInfo(fengRenPeiNum, fengRenPeiNum, false));
                            fengRenPeiCount--;
                        }
                    }
                }
                // Fewer than five means some position had no card and no fengRenPei left, and the
                // input list is returned instead.
                if (resultList.Count == 5)
                {
                    return resultList;
                }
            }
            else if (outCardType == CARD_TYPE_TRIPLE_WITH_PAIR)
            {
                Dictionary<int, List<int>> cardsDict;
                Dictionary<int, int> cardsStat;
                List<int> cardkeys;
                DDZGuanEggCardHelperVersion2.GetCardsInfo(outCardList, fengRenPeiNum, out cardsDict, out cardsStat, out cardkeys);
                // cardvalue 14 means the triple comes from bucket 14, as IsSanDaiDui reports it:
                // pure jiPai topped up with fengRenPei. pureJipai is then cleared so the pair step
                // cannot use those cards again.
                if (cardvalue == 14)
                {
                    switch (pureJipai.Count)
                    {
                        case 3:
                            foreach (var item in pureJipai)
                            {
                                resultList.Add(new EggCardInfo(item, fengRenPeiNum, false));
                            }
                            break;
                        case 2:
                            if (fengRenPeiCount > 0)
                            {
                                resultList.Add(new EggCardInfo(fengRenPeiNum, fengRenPeiNum, false));
                                fengRenPeiCount--;
                                foreach (var item in pureJipai)
                                {
                                    resultList.Add(new EggCardInfo(item, fengRenPeiNum, false));
                                }
                            }
                            break;
                        case 1:
                            if (fengRenPeiCount > 1)
                            {
                                resultList.Add(new EggCardInfo(fengRenPeiNum, fengRenPeiNum, false));
                                resultList.Add(new EggCardInfo(fengRenPeiNum, fengRenPeiNum, false));
                                fengRenPeiCount = fengRenPeiCount - 2;
                                foreach (var item in pureJipai)
                                {
                                    resultList.Add(new EggCardInfo(item, fengRenPeiNum, false));
                                }
                            }
                            break;
                    }
                    pureJipai.Clear();
                }
                else
                {
                    // Plain triple: its real cards, topped up with one fengRenPei when it holds
                    // two cards or two fengRenPei when it holds one.
                    switch (cardsStat[cardvalue])
                    {
                        case 3:
                            foreach (var item in cardsDict[cardvalue])
                            {
                                resultList.Add(new EggCardInfo(item, fengRenPeiNum, false));
                            }
                            break;
                        case 2:
                            if (fengRenPeiCount > 0)
                            {
                                resultList.Add(new EggCardInfo(fengRenPeiNum, fengRenPeiNum, false));
                                fengRenPeiCount--;
                                foreach (var item in cardsDict[cardvalue])
                                {
                                    resultList.Add(new EggCardInfo(item, fengRenPeiNum, false));
                                }
                            }
                            break;
                        case 1:
                            if (fengRenPeiCount > 1)
                            {
                                resultList.Add(new EggCardInfo(fengRenPeiNum, fengRenPeiNum, false));
                                resultList.Add(new EggCardInfo(fengRenPeiNum, fengRenPeiNum, false));
                                fengRenPeiCount = fengRenPeiCount - 2;
                                foreach (var item in cardsDict[cardvalue])
                                {
                                    resultList.Add(new EggCardInfo(item, fengRenPeiNum, false));
                                }
                            }
                            break;
                    }
                }
                // The pair comes from the keys other than cardvalue. One remaining key gives its
                // own cards, or for 14 the pure jiPai plus one fengRenPei if any are left. With
                // two remaining keys, each plain single is paired with a fengRenPei.
                var leftTodoCardList = new List<int>();
                foreach (var item in cardkeys)
                {
                    if (item != cardvalue)
                    {
                        leftTodoCardList.Add(item);
                    }
                }
                if (leftTodoCardList.Count == 1)
                {
                    if (leftTodoCardList[0] == (int)CardAttribute.LITTLE_JOKER_16 || leftTodoCardList[0] == (int)CardAttribute.BIG_JOKER_15)
                    {
                        foreach (var item in cardsDict[leftTodoCardList[0]])
                        {
                            resultList.Add(new EggCardInfo(item, fengRenPeiNum, false));
                        }
                    }
                    else if (leftTodoCardList[0] == 14)
                    {
                        foreach (var item in pureJipai)
                        {
                            resultList.Add(new EggCardInfo(item, fengRenPeiNum, false));
                        }
                        if (fengRenPeiCount > 0)
                        {
                            resultList.Add(new EggCardInfo(fengRenPeiNum, fengRenPeiNum, false));
                        }
                    }
                    else
                    {
                        foreach (var item in cardsDict[leftTodoCardList[0]])
                        {
                            resultList.Add(new EggCardInfo(item, fengRenPeiNum, false));
                        }
                    }
                }
                else if (leftTodoCardList.Count == 2)
                {
                    foreach (var item in leftTodoCardList)
                    {
                        if (item != 14 && cardsStat[item] == 1 && fengRenPeiCount > 0)
                        {
                            resultList.Add(new EggCardInfo(cardsDict[item][0], fengRenPeiNum, false));
                            resultList.Add(new EggCardInfo(fengRenPeiNum, fengRenPeiNum, false));
                            fengRenPeiCount--;
                        }
                    }
                }
                if (resultList.Count == 5)
                {
                    return resultList;
                }
            }
            else if (outCardType == CARD_TYPE_BOMB || outCardType == CARD_TYPE_PAIR || outCardType == CARD_TYPE_TRIPLE)
            {
                Dictionary<int, List<int>> cardsDict;
                Dictionary<int, int> cardsStat;
                List<int> cardkeys;
                DDZGuanEggCardHelperVersion2.GetCardsInfo(outCardList, fengRenPeiNum, out cardsDict, out cardsStat, out cardkeys);
                // Pair, triple or bomb on two keys: the real cards of cardvalue come first, then
                // fengRenPei for the rest, but only when enough fengRenPei exist to cover every
                // other card.
                if (cardkeys.Count == 2)
                {
                    foreach (var item in cardsDict[cardvalue])
                    {
                        resultList.Add(new EggCardInfo(item, fengRenPeiNum, false));
                    }
                    var leftValueCount = outCardList.Count - cardsDict[cardvalue].Count;
                    if (leftValueCount > 0 && fengRenPeiCount >= leftValueCount)
                    {
                        for (int i = 0; i < leftValueCount; i++)
                        {
                            resultList.Add(new EggCardInfo(fengRenPeiNum, fengRenPeiNum, false));
                        }
                    }
                    if (resultList.Count == outCardList.Count)
                    {
                        return resultList;
                    }
                }
            }
            else if (outCardType == CARD_TYPE_PAIR_STRAIGHT)
            {
                Dictionary<int, List<int>> cardsDict;
                Dictionary<int, int> cardsStat;
                List<int> cardkeys;
                DDZGuanEggCardHelperVersion2.GetCardsInfo(outCardList, fengRenPeiNum, out cardsDict, out cardsStat, out cardkeys);
                var temptonghuaList = new List<int>();
                // A pair straight topped by 2 is built as 2, 1 and then 13; otherwise it runs from
                // cardvalue down to cardvalue - 2. fengRenPeiCount is passed by ref so each step
                // sees what the previous ones used.
                if (cardvalue == 2)
                {
                    bool foundA = true;
                    for (int i = 0; i < 2; i++)
                    {
                        if (CanFind2NeedSortCard(cardsDict, fengRenPeiNum, pureJipai, cardvalue - i, temptonghuaList, ref fengRenPeiCount) == false)
                        {
                            foundA = false;
                            break;
                        }
                    }
                    if (foundA == true)
                    {
                        CanFind2NeedSortCard(cardsDict, fengRenPeiNum, pureJipai, 13, temptonghuaList, ref fengRenPeiCount);
                    }
                }
                else
                {
                    for (int i = cardvalue; i >= cardvalue - 2; i--)
                    {
                        if (CanFind2NeedSortCard(cardsDict, fengRenPeiNum, pureJipai, i, temptonghuaList, ref fengRenPeiCount) == false)
                        {
                            break;
                        }
                    }
                }
                if (temptonghuaList.Count == 6)
                {
                    foreach (var item in temptonghuaList)
                    {
                        resultList.Add(new EggCardInfo(item, fengRenPeiNum, false));
                    }
                    return resultList;
                }
            }
            else if (outCardType == CARD_TYPE_TRIPLE_STRAIGHT)
            {
                Dictionary<int, List<int>> cardsDict;
                Dictionary<int, int> cardsStat;
                List<int> cardkeys;
                DDZGuanEggCardHelperVersion2.GetCardsInfo(outCardList, fengRenPeiNum, out cardsDict, out cardsStat, out cardkeys);
                var temptonghuaList = new List<int>();
                // Triple straight: 1 then 13 when cardvalue is 1, else cardvalue then cardvalue -
                // 1. The second triple is looked up only if the first was found.
                if (cardvalue == 1)
                {
                    if (CanFind3NeedSortCard(cardsDict, fengRenPeiNum, pureJipai, 1, temptonghuaList, ref fengRenPeiCount))
                    {
                        CanFind3NeedSortCard(cardsDict, fengRenPeiNum, pureJipai, 13, temptonghuaList, ref fengRenPeiCount);
                    }
                }
                else
                {
                    if (CanFind3NeedSortCard(cardsDict, fengRenPeiNum, pureJipai, cardvalue, temptonghuaList, ref fengRenPeiCount))
                    {
                        CanFind3NeedSortCard(cardsDict, fengRenPeiNum, pureJipai, cardvalue - 1, temptonghuaList, ref fengRenPeiCount);
                    }
                }
                if (temptonghuaList.Count == 6)
                {
                    foreach (var item in temptonghuaList)
                    {
                        resultList.Add(new EggCardInfo(item, fengRenPeiNum, false));
                    }
                    return resultList;
                }
            }
            // Any type not handled above, or a rebuild that came up short, returns the list as it
            // was given.
            return suoPaiCards;
        }
    }

}
