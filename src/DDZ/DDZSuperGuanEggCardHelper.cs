/*
 * Classifies a selection of card server numbers into a play type code and a comparison key,
 * decides whether one play beats another, offers candidate runs for hints, and converts wild cards
 * into the numbers they stand for before sending and display. Most entry points first call
 * DDZSuperGuanEggCardHelperVersion2.GetCardsInfo to get per-key card lists, per-key counts and a
 * key list that the code reads in ascending order, then branch on how many keys and cards there
 * are. The code treats key 14 as the wild group and keys 15 and 16 as jokers. GetCardType produces
 * the type and keyvalue that CanSend, GetSendCardList, OutCardsAgainSort and SuoPaiCardsAgainSort
 * take as input. Everything is static and nothing is kept between calls.
 */
using System.Collections.Generic;
using UnityEngine;

namespace DDZ
{
    /// <summary>
    /// Every method takes the wild card's server number fengRenPeiNum as an argument, and a card
    /// counts as a fengRenPeiNum card only when it equals that number exactly.
    /// </summary>
    public class DDZSuperGuanEggCardHelper
    {
        #region 炸弹类型.

        /// <summary>
        /// Bomb grades returned by GetBombType. CanSend compares them as plain integers, so a
        /// higher grade beats a lower one whatever the key values, and BOMB_TYPE_NULL (0) loses to
        /// every real grade.
        /// </summary>
        public const int BOMB_TYPE_NULL = 0;

        public const int BOMB_TYPE_SIXING = 1;

        public const int BOMB_TYPE_WUXING = 2;

        /// <summary>
        /// BOMB_TYPE_TONGHUA sits between the five-card grade (2) and the six-card grade (4): a
        /// same-suit straight bomb beats any five-card bomb and loses to any bomb of six or more
        /// cards.
        /// </summary>
        public const int BOMB_TYPE_TONGHUA = 3;

        /// <summary>
        /// Grades 4 to 10 follow card count from six to twelve, as GetBombTypeByCardsCount maps
        /// them; a four-card bomb is BOMB_TYPE_SIXING (1).
        /// </summary>
        public const int BOMB_TYPE_LIUXING = 4;
        
        public const int BOMB_TYPE_QIXING = 5;
        
        public const int BOMB_TYPE_BAXING = 6;
        
        public const int BOMB_TYPE_JIUXING = 7;

        public const int BOMB_TYPE_SHIXING = 8;

        public const int BOMB_TYPE_SHIYIXING = 9;

        public const int BOMB_TYPE_SHIERXING = 10;

        #endregion

        #region 牌判断.

        //返回值为要出的牌能构成的牌型 0代表非法牌;
        public static int GetCardType(List<int> allcards, int fengRenPeiNum, out int keyvalue, int outedCardTypeId = 0)
        {
            // keyvalue is cleared first so every return leaves a defined value; null or empty
            // input is type 0, the illegal play. Otherwise the grouping from GetCardsInfo goes to
            // the overload below with outedCardTypeId unchanged.
            keyvalue = 0;
            if (allcards == null || allcards.Count == 0)
            {
                return 0;
            }

            Dictionary<int, List<int>> cardsDict;
            Dictionary<int, int> cardsStat;
            List<int> cardkeys;
            DDZSuperGuanEggCardHelperVersion2.GetCardsInfo(allcards, fengRenPeiNum, out cardsDict, out cardsStat,
                out cardkeys);

            return GetCardType(cardkeys, cardsStat, cardsDict, allcards, fengRenPeiNum, out keyvalue, outedCardTypeId);
        }

        //对数据进行判断 返回值为要出的牌能构成的牌型 0代表非法牌
        public static int GetCardType(List<int> cardkeys, Dictionary<int, int> cardsStat,
            Dictionary<int, List<int>> cardsDict, List<int> cards, int fengRenPeiNum, out int keyvalue,
            int outedCardTypeId = 0)
        {
            // Result codes used below, per the inline comments: 1 single, 2 pair, 3 triple, 5
            // three-with-pair, 6 straight, 7 consecutive pairs, 8 plane, 13 bomb, 14 joker bomb.
            // keyvalue is what CanSend compares within one type. Every path that matches nothing
            // returns this 0.
            var cardtype = 0; //牌型.
            keyvalue = 0; //大小比较的value
            // An empty count table means there is nothing to classify. cardkeys is not checked for
            // null, so it has to come from the same GetCardsInfo call as cardsStat.
            if (cardsStat == null || cardsStat.Count == 0)
            {
                return cardtype;
            }

            // One distinct key: the card count alone decides the type. The loop returns on the
            // first count entry holding one or more cards, so with a single key it decides on that
            // key.
            if (cardkeys.Count == 1)
            {
                foreach (var vp in cardsStat)
                {
                    if (vp.Value == 1)
                    {
                        keyvalue = vp.Key;
                        return 1; //单张.
                    }

                    if (vp.Value == 2)
                    {
                        keyvalue = vp.Key;
                        return 2; //对子.
                    }

                    if (vp.Value == 3)
                    {
                        keyvalue = vp.Key;
                        return 3; //三张.
                    }

                    // Four or more cards of one key are a bomb keyed by that key, e.g. four cards
                    // of key 10 give type 13 with keyvalue 10.
                    if (vp.Value >= 4) //炸弹.
                    {
                        keyvalue = vp.Key;
                        // Five cards all under key 14 compare as key 13 instead of 14, in line
                        // with the key 13 that GetBombType gives a five-card single-key set
                        // holding four fengRenPeiNum cards.
                        if (vp.Value == 5 && vp.Key == 14)
                        {
                            keyvalue = 13;
                        }

                        return 13;
                    }
                }
            }
            else if (cardkeys.Count == 2)
            {
                // Two cards, the higher key 14, and its first card equal to fengRenPeiNum: the
                // wild copies the other card, giving a pair keyed by the natural key, e.g. keys
                // [9,14] give type 2 with keyvalue 9.
                if (cards.Count == 2 && cardkeys[1] == 14 &&
                    cardsDict[cardkeys[1]][0] == fengRenPeiNum)
                {
                    keyvalue = cardkeys[0];
                    return 2;
                }

                // Three cards with key 14 on top make a triple only when the fengRenPeiNum cards
                // inside key 14 exactly fill it: one natural with two such cards, or two naturals
                // with one. Any other split falls through to 0.
                if (cards.Count == 3 && cardkeys[1] == 14)
                {
                    if ((cardsStat[cardkeys[0]] == 1 &&
                         GetFengRenPeiCount(cardsDict[cardkeys[1]], fengRenPeiNum) == 2) ||
                        (cardsStat[cardkeys[0]] == 2 &&
                         GetFengRenPeiCount(cardsDict[cardkeys[1]], fengRenPeiNum) == 1))
                    {
                        keyvalue = cardkeys[0];
                        return 3;
                    }
                }
                else if (cards.Count == 4)
                {
                    // Four cards with key 14 on top: the fengRenPeiNum cards in key 14 and the
                    // natural count must be 1+3, 2+2 or 3+1, giving a bomb keyed by the natural
                    // key, e.g. three 8s and one fengRenPeiNum card give type 13 with keyvalue 8.
                    if (cardkeys[1] == 14)
                    {
                        if ((GetFengRenPeiCount(cardsDict[cardkeys[1]], fengRenPeiNum) == 1 &&
                             cardsStat[cardkeys[0]] == 3) ||
                            (GetFengRenPeiCount(cardsDict[cardkeys[1]], fengRenPeiNum) == 2 &&
                             cardsStat[cardkeys[0]] == 2) ||
                            (GetFengRenPeiCount(cardsDict[cardkeys[1]], fengRenPeiNum) == 3 &&
                             cardsStat[cardkeys[0]] == 1))
                        {
                            keyvalue = cardkeys[0];
                            return 13;
                        }
                    }
                    else if (cardkeys[1] == 16 && cardkeys[0] == 15)//王炸.
                    {
                        // Keys 15 and 16 with two cards each are type 14, which CanSend treats as
                        // beating everything and as unbeatable.
                        if (cardsStat[cardkeys[1]] == 2 && cardsStat[cardkeys[0]] == 2)
                        {
                            keyvalue = cardkeys[0];
                            return 14;
                        }
                    }
                }
                else if (cards.Count == 5)
                {
                    //同花顺.
                    if (IsSameColorShunzi(cardkeys, cardsStat, cardsDict, cards, fengRenPeiNum, out keyvalue))
                    {
                        // Five cards on two keys are tried as same-suit straight, then
                        // three-with-pair, then bomb, and the first match wins. The same-suit
                        // straight counts as a bomb whenever outedCardTypeId is 13 or less, so
                        // only a table type above 13 blocks it.
                        if (outedCardTypeId == 0 || outedCardTypeId <= 13)
                        {
                            return 13;
                        }
                    }

                    //三代二.
                    if (IsSanDaiDui(cardkeys, cardsStat, cardsDict, cards, fengRenPeiNum, out keyvalue))
                    {
                        // Unlike the three-key branch below, this three-with-pair result is
                        // returned without looking at outedCardTypeId.
                        return 5;
                    }

                    // Two non-joker keys where the higher key's count equals the number of
                    // fengRenPeiNum cards and the lower key holds the rest (4+1, 3+2 or 2+3): a
                    // five-card bomb keyed by the lower key, e.g. three 11s with two fengRenPeiNum
                    // cards give keyvalue 11.
                    if (cardkeys[1] != 16 && cardkeys[1] != 15 &&
                        ((GetFengRenPeiCount(cards, fengRenPeiNum) == 1 && cardsStat[cardkeys[1]] == 1 &&
                          cardsStat[cardkeys[0]] == 4) ||
                         (GetFengRenPeiCount(cards, fengRenPeiNum) == 2 && cardsStat[cardkeys[1]] == 2 &&
                          cardsStat[cardkeys[0]] == 3) ||
                         (GetFengRenPeiCount(cards, fengRenPeiNum) == 3 && cardsStat[cardkeys[1]] == 3 &&
                          cardsStat[cardkeys[0]] == 2)))
                    {
                        keyvalue = cardkeys[0];
                        return 13;
                    }
                }
                else if (cards.Count == 6)
                {
                    // Six cards on two keys: the bomb test runs before plane and consecutive
                    // pairs, so a set that fills a bomb with fengRenPeiNum cards (5+1 down to 2+4)
                    // is always classified as a bomb.
                    if (cardkeys[1] != 16 &&
                        cardkeys[1] != 15)
                    {
                        //炸弹.
                        if ((GetFengRenPeiCount(cards, fengRenPeiNum) == 1 && cardsStat[cardkeys[1]] == 1 &&
                             cardsStat[cardkeys[0]] == 5) ||
                            (GetFengRenPeiCount(cards, fengRenPeiNum) == 2 && cardsStat[cardkeys[1]] == 2 &&
                             cardsStat[cardkeys[0]] == 4) ||
                            (GetFengRenPeiCount(cards, fengRenPeiNum) == 3 && cardsStat[cardkeys[1]] == 3 &&
                             cardsStat[cardkeys[0]] == 3) ||
                            (GetFengRenPeiCount(cards, fengRenPeiNum) == 4 && cardsStat[cardkeys[1]] == 4 &&
                             cardsStat[cardkeys[0]] == 2))
                        {
                            keyvalue = cardkeys[0];
                            return 13;
                        }
                    }

                    //飞机.
                    if (IsFeijhi0(cardkeys, cardsStat, cardsDict, cards, fengRenPeiNum, out keyvalue))
                    {
                        // A plane is returned only when the table is empty or holds a plane (8);
                        // otherwise the same cards are tried as consecutive pairs next, and
                        // IsLiandui overwrites keyvalue.
                        if (outedCardTypeId == 0 || outedCardTypeId == 8)
                        {
                            return 8;
                        }
                    }

                    //连对.
                    if (IsLiandui(cardkeys, cardsStat, cardsDict, cards, fengRenPeiNum, out keyvalue))
                    {
                        // Consecutive pairs need an empty table or a table type of 7; when neither
                        // plane nor pairs is allowed the result is 0.
                        if (outedCardTypeId == 0 || outedCardTypeId == 7)
                        {
                            return 7;
                        }
                    }
                }
                else if (cards.Count >= 7 && cardkeys[1] == 14)
                {
                    // Seven or more cards on two keys with key 14 on top: a bomb keyed by the
                    // natural key when every key-14 card equals fengRenPeiNum and the two groups
                    // make up all the cards, e.g. five 9s and two fengRenPeiNum cards give type 13
                    // with keyvalue 9.
                    if (GetFengRenPeiCount(cards, fengRenPeiNum) == cardsStat[cardkeys[1]] &&
                        cardsStat[cardkeys[1]] + cardsStat[cardkeys[0]] == cards.Count)
                    {
                        keyvalue = cardkeys[0];
                        return 13;
                    }
                }
            }
            else if (cardkeys.Count == 3)
            {
                // Three keys and five cards: same-suit straight, then straight, then
                // three-with-pair, each gated by outedCardTypeId, so a straight that may not be
                // played still gets tried as three-with-pair.
                if (cards.Count == 5)
                {
                    //同花顺.
                    if (IsSameColorShunzi(cardkeys, cardsStat, cardsDict, cards, fengRenPeiNum, out keyvalue))
                    {
                        if (outedCardTypeId == 0 || outedCardTypeId <= 13)
                        {
                            return 13;
                        }
                    }

                    //顺子.
                    if (IsShunzi(cardkeys, cardsStat, cardsDict, cards, fengRenPeiNum, out keyvalue))
                    {
                        if (outedCardTypeId == 0 ||
                            outedCardTypeId == 6)
                        {
                            return 6;
                        }
                    }

                    //三代二.
                    if (IsSanDaiDui(cardkeys, cardsStat, cardsDict, cards, fengRenPeiNum, out keyvalue))
                    {
                        if (outedCardTypeId == 0 ||
                            outedCardTypeId == 5)
                        {
                            return 5;
                        }
                    }
                }
                else if (cards.Count == 6)
                {
                    //连对.
                    if (IsLiandui(cardkeys, cardsStat, cardsDict, cards, fengRenPeiNum, out keyvalue))
                    {
                        // Three keys and six cards try consecutive pairs before plane, the
                        // opposite order from the two-key branch; when both fit, the pairs reading
                        // wins unless the table type is 8.
                        if (outedCardTypeId == 0 ||
                            outedCardTypeId == 7)
                        {
                            return 7;
                        }
                    }

                    //飞机.
                    if (IsFeijhi0(cardkeys, cardsStat, cardsDict, cards, fengRenPeiNum, out keyvalue))
                    {
                        if (outedCardTypeId == 0 ||
                            outedCardTypeId == 8)
                        {
                            return 8;
                        }
                    }
                }
            }
            else if (cardkeys.Count == 4)
            {
                // Four keys and five cards can only be a straight or same-suit straight;
                // IsSanDaiDui only accepts two or three keys, so it is not tried here.
                if (cards.Count == 5)
                {
                    //同花顺.
                    if (IsSameColorShunzi(cardkeys, cardsStat, cardsDict, cards, fengRenPeiNum, out keyvalue))
                    {
                        if (outedCardTypeId == 0 || outedCardTypeId <= 13)
                        {
                            return 13;
                        }
                    }

                    //顺子.
                    if (IsShunzi(cardkeys, cardsStat, cardsDict, cards, fengRenPeiNum, out keyvalue))
                    {
                        if (outedCardTypeId == 0 ||
                            outedCardTypeId == 6)
                        {
                            return 6;
                        }
                    }
                }
                else if (cards.Count == 6)
                {
                    //连对.
                    if (IsLiandui(cardkeys, cardsStat, cardsDict, cards, fengRenPeiNum, out keyvalue))
                    {
                        // Four keys and six cards: only consecutive pairs, with the wilds spread
                        // over the run, are possible.
                        if (outedCardTypeId == 0 ||
                            outedCardTypeId == 7)
                        {
                            return 7;
                        }
                    }
                }
            }
            else if (cardkeys.Count == 5)
            {
                // Five distinct keys and five cards: only straight or same-suit straight.
                if (cards.Count == 5)
                {
                    //同花顺.
                    if (IsSameColorShunzi(cardkeys, cardsStat, cardsDict, cards, fengRenPeiNum, out keyvalue))
                    {
                        if (outedCardTypeId == 0 || outedCardTypeId <= 13)
                        {
                            return 13;
                        }
                    }

                    //顺子.
                    if (IsShunzi(cardkeys, cardsStat, cardsDict, cards, fengRenPeiNum, out keyvalue))
                    {
                        if (outedCardTypeId == 0 ||
                            outedCardTypeId == 6)
                        {
                            return 6;
                        }
                    }
                }
            }

            // Any other shape, including six or more distinct keys or more than six cards on three
            // or more keys, is illegal.
            return cardtype;
        }
        
        //飞机带二: 2 + 1 + 1 + 2组.
        public static bool IsFeijhi0(List<int> cardkeys, Dictionary<int, int> cardsStat,
            Dictionary<int, List<int>> cardsDict, List<int> cards, int fengRenPeiNum, out int keyvalue)
        {
            // Tests six cards as two adjacent triples with wild help and sets keyvalue to the
            // higher triple's key. The result is simply keyvalue > 0, so each branch rejects by
            // leaving keyvalue at 0; isFeiji0 only marks shapes whose placement is settled after
            // the switch.
            keyvalue = 0; //保存比较大小的最大值.
            if (cardkeys == null || cardsStat == null || cardsDict == null || cards == null ||
                cards.Count != 6)
            {
                // Anything but exactly six cards, or any null collection, is not a plane.
                return false;
            }

            //两个主序号.
            if (cardkeys.Count == 2)
            {
                //王不能作为飞机的主序号.
                if (cardkeys[1] == 16 || cardkeys[1] == 15)
                {
                    // A top key of 15 or 16 means a joker group, which cannot be part of a plane.
                    return false;
                }

                // feirenpeiCount counts cards equal to fengRenPeiNum; jipaiCount counts cards that
                // EggCardInfo.GetIsJiPaiByServerNum accepts. The branches compare the two to learn
                // how the key-14 group is made up.
                var feirenpeiCount = GetFengRenPeiCount(cards, fengRenPeiNum);
                var jipaiCount = GetJiPaiCount(cards, fengRenPeiNum);

                var isFeiji0 = false;
                switch (feirenpeiCount)
                {
                    // No fengRenPeiNum cards: both keys must hold three. With jipaiCount 0 both
                    // are natural and must be adjacent, e.g. [9,10] gives keyvalue 10, while 6
                    // with 13 keys at 6; with jipaiCount above 0 one triple is the wild group and
                    // is placed after the switch.
                    case 0:
                        if (cardsStat[cardkeys[0]] == 3 &&
                            cardsStat[cardkeys[1]] == 3)
                        {
                            if (jipaiCount == 0)
                            {
                                if (cardkeys[1] == 13 &&
                                    cardkeys[0] == 6)
                                {
                                    keyvalue = 6; //6 7 J Q K.
                                }
                                else
                                {
                                    if (cardkeys[1] - cardkeys[0] == 1)
                                    {
                                        keyvalue = cardkeys[1];
                                    }
                                }
                            }
                            else if (jipaiCount > 0)
                            {
                                isFeiji0 = true;
                            }
                        }

                        break;
                    // One fengRenPeiNum card: the counts, lower key first, must be 3+3 or 2+4.
                    case 1:
                        if ((cardsStat[cardkeys[0]] == 3 && cardsStat[cardkeys[1]] == 3) ||
                            (cardsStat[cardkeys[0]] == 2 && cardsStat[cardkeys[1]] == 4))
                        {
                            isFeiji0 = true;
                        }

                        break;
                    // Two or three fengRenPeiNum cards: the lower key may hold 1, 2 or 3 against
                    // 5, 4 or 3 in the higher group.
                    case 2:
                    case 3:
                        if ((cardsStat[cardkeys[0]] == 1 && cardsStat[cardkeys[1]] == 5) || (cardsStat[cardkeys[0]]
                                                                                             == 2 && cardsStat[
                                                                                                 cardkeys[1]] == 4) ||
                            (cardsStat[cardkeys[0]] == 3 && cardsStat[cardkeys[1]] == 3))
                        {
                            isFeiji0 = true;
                        }

                        break;
                }

                // Placement for the accepted shapes: the natural key must sit next to
                // fengRenPeiOriginalSortNum. E.g. natural 9 with original 10 gives keyvalue 10,
                // natural 11 with original 10 gives 11, and natural 12 with original 10 leaves 0,
                // so the shape is rejected.
                if (isFeiji0)
                {
                    //在把癞子牌转换成赖子当前所代表的最小序号.
                    var fengRenPeiOriginalSortNum = EggCardInfo.GetFengRenPeiOriginalSortNum(fengRenPeiNum);
                    // 13 and 6 count as adjacent in either order and always key at 6; && binds
                    // tighter than ||, so each side of the || is one pairing.
                    if (fengRenPeiOriginalSortNum == 13 &&
                        cardkeys[0] == 6 ||
                        fengRenPeiOriginalSortNum == 6 &&
                        cardkeys[0] == 13)
                    {
                        keyvalue = 6; //6 7 J Q K 不可能构成6 7 8 9 10.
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
                //王不能作为飞机的主序号.
                if (cardkeys[2] == 16 || cardkeys[2] == 15)
                {
                    return false;
                }

                var feirenpeiCount = GetFengRenPeiCount(cards, fengRenPeiNum);
                var jipaiCount = GetJiPaiCount(cards, fengRenPeiNum);
                // Three keys: the top key must contain only fengRenPeiNum cards (their count
                // equals jipaiCount), leaving two natural keys below it.
                if (feirenpeiCount > 0 && feirenpeiCount == jipaiCount)
                {
                    var wildsFit = false;
                    // One wild: the naturals must be 2+3 or 3+2, and the wild completes the pair.
                    // Two wilds: the four naturals on two keys can always be filled (1+3, 2+2,
                    // 3+1).
                    if (feirenpeiCount == 1)
                    {
                        //带一个非癞子.
                        if (cardsStat[cardkeys[0]] == 2 && cardsStat[cardkeys[1]] == 3)
                        {
                            wildsFit = true;
                        }
                        else if (cardsStat[cardkeys[0]] == 3 && cardsStat[cardkeys[1]] == 2)
                        {
                            wildsFit = true;
                        }
                    }
                    else if (feirenpeiCount == 2)
                    {
                        wildsFit = true;
                    }

                    // The two natural keys must be adjacent, keyvalue being the higher, e.g. [7,8]
                    // gives 8, and 6 with 13 keys at 6. Keys that are not adjacent leave keyvalue
                    // 0.
                    if (wildsFit)
                    {
                        //6 7 J Q K不能构成 6 7 8 9 10.
                        if (cardkeys[1] == 13 &&
                            cardkeys[0] == 6)
                        {
                            keyvalue = 6;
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

        //连对.
        public static bool IsLiandui(List<int> cardkeys, Dictionary<int, int> cardsStat, Dictionary<int, List<int>> cardsDict,
            List<int> cards, int fengRenPeiNum, out int keyvalue)
        {
            // Tests six cards as three consecutive pairs with wild help and sets keyvalue to the
            // top pair's key; the result is keyvalue > 0. Shapes marked by isLiandui are placed
            // after the switch using the wild's original sort number.
            keyvalue = 0; //保存比较大小的最大值.
            if (cardkeys == null || cardsStat == null || cardsDict == null || cards == null ||
                cards.Count != 6)
            {
                return false;
            }

            var feirenpeiCount = GetFengRenPeiCount(cards, fengRenPeiNum);
            var jipaiCount = GetJiPaiCount(cards, fengRenPeiNum);
            // fengRenPeiOriginalSortNum is the key the wild group takes when it is placed as one
            // pair of the run.
            var fengRenPeiOriginalSortNum = EggCardInfo.GetFengRenPeiOriginalSortNum(fengRenPeiNum);

            //三组序号
            if (cardkeys.Count == 3)
            {
                //不能有大王小王.
                if (cardkeys[2] == 16 || cardkeys[2] == 15)
                {
                    // A joker key on top rules out a run.
                    return false;
                }

                var isLiandui = false;
                switch (feirenpeiCount)
                {
                    // No fengRenPeiNum cards and three pairs: with jipaiCount 0 all are natural
                    // and must span exactly two keys, e.g. [8,9,10] gives 10, while 6, 7, 13 gives
                    // 7; with jipaiCount above 0 the key-14 pair is placed after the switch.
                    case 0:
                        if (cardsStat[cardkeys[0]] == 2 &&
                            cardsStat[cardkeys[1]] == 2 &&
                            cardsStat[cardkeys[2]] == 2)
                        {
                            if (jipaiCount == 0)
                            {
                                if (cardkeys[2] == 13 &&
                                    cardkeys[0] == 6 &&
                                    cardkeys[1] == 7)
                                {
                                    keyvalue = 7; //构成 6 7 8 不能构成 J Q K A.
                                }
                                else if (cardkeys[2] - cardkeys[0] == 2)
                                {
                                    keyvalue = cardkeys[2];
                                }
                            }
                            else if (jipaiCount > 0)
                            {
                                isLiandui = true;
                            }
                        }

                        break;
                    // One fengRenPeiNum card: jipaiCount 2 with two natural pairs, or jipaiCount
                    // 3, is accepted for placement after the switch.
                    case 1:
                        if (jipaiCount == 2 && cardsStat[cardkeys[0]] == 2 &&
                            cardsStat[cardkeys[1]] == 2)
                        {
                            isLiandui = true;
                        }
                        else if (jipaiCount == 3)
                        {
                            isLiandui = true;
                        }

                        break;
                    // Two fengRenPeiNum cards forming the third pair beside two natural pairs:
                    // adjacent naturals extend one key upward, capped at 13, and naturals one
                    // apart have the gap filled, e.g. [8,9] gives 10, [8,10] gives 10, [12,13]
                    // gives 13. jipaiCount 3 or 4 is placed after the switch.
                    case 2:
                        if (jipaiCount == 2 && cardsStat[cardkeys[0]] == 2 &&
                            cardsStat[cardkeys[1]] == 2)
                        {
                            // With 13 on top, a 6 or 7 below wraps round: 13, 6 and 7 form the
                            // run, keyed at 7.
                            if (cardkeys[1] == 13 &&
                                cardkeys[0] == 6) //J Q K A && Q K A 2 都不成立.
                            {
                                keyvalue = 7;
                            }
                            else if (cardkeys[1] == 13 &&
                                     cardkeys[0] == 7)
                            {
                                keyvalue = 7; //7 J Q 8 构成 7 8 9.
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
                        else if (jipaiCount == 3 || jipaiCount == 4)
                        {
                            isLiandui = true;
                        }

                        break;
                    // Three fengRenPeiNum cards with jipaiCount 3: naturals 1+2 or 2+1, one wild
                    // finishing the short pair and two making the third, keyed by the same rules
                    // as the two-wild case. jipaiCount 4 is placed after the switch.
                    case 3:
                        if (jipaiCount == 3)
                        {
                            if ((cardsStat[cardkeys[0]] == 1 &&
                                 cardsStat[cardkeys[1]] == 2) ||
                                (cardsStat[cardkeys[0]] == 2 &&
                                 cardsStat[cardkeys[1]] == 1))
                            {
                                if (cardkeys[1] == 13 &&
                                    cardkeys[0] == 6)
                                {
                                    keyvalue = 7;
                                }
                                else if (cardkeys[1] == 13 &&
                                         cardkeys[0] == 7)
                                {
                                    keyvalue = 7;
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
                        }
                        else if (jipaiCount == 4)
                        {
                            isLiandui = true;
                        }

                        break;
                    // Four fengRenPeiNum cards: two single naturals, each paired by a wild, with
                    // the other two wilds as the third pair; e.g. singles 9 and 10 give 11, and 9
                    // and 11 give 11.
                    case 4:
                        if (jipaiCount == 4 && cardsStat[cardkeys[0]] == 1 &&
                            cardsStat[cardkeys[1]] == 1)
                        {
                            if (cardkeys[1] == 13 &&
                                cardkeys[0] == 6)
                            {
                                keyvalue = 7;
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

                        break;
                }

                // Deferred shapes: the two natural keys and fengRenPeiOriginalSortNum are sorted
                // and must span exactly two, e.g. naturals 8 and 10 with original 9 give 10, and
                // 6, 7, 13 gives 7. Anything else leaves keyvalue 0.
                if (isLiandui)
                {
                    //保存结果.
                    var sortList = new List<int>();
                    sortList.Add(cardkeys[0]);
                    sortList.Add(cardkeys[1]);
                    sortList.Add(fengRenPeiOriginalSortNum);
                    sortList.Sort();
                    if (sortList[0] == 6 && sortList[1] == 7 &&
                        sortList[2] == 13)
                    {
                        //可以构成 6 7 8 不能构成 J Q K A 2.
                        keyvalue = 7;
                    }
                    else if (sortList[2] - sortList[0] == 2)
                    {
                        keyvalue = sortList[2];
                    }
                }
            }
            //有两组或四组序号.
            else
            {
                // Two keys: one natural key and a key-14 group of at least four cards, two or more
                // of them fengRenPeiNum cards. The run is decided by where the natural key sits
                // against fengRenPeiOriginalSortNum.
                if (cardkeys.Count == 2)
                {
                    //不能有大小王.
                    if (cardkeys[1] == 16 || cardkeys[1] == 15)
                    {
                        return false;
                    }

                    //癞子数量大于等于2并且雨露均沾在两个序号中的情况才成立.
                    if (feirenpeiCount >= 2 && jipaiCount >= 4)
                    {
                        // Default case, e.g. original 10: natural 8 gives 10, natural 9 gives 11,
                        // natural 11 or 12 gives 12, and anything further away gives 0. The named
                        // cases cover runs that wrap from 13 to 6 or reach the top.
                        switch (fengRenPeiOriginalSortNum)
                        {
                            // Original 13: naturals 6 or 7 give the wrapped run 13, 6, 7 keyed at
                            // 7; 11 or 12 give a run topped by 13.
                            case 13:
                                if (cardkeys[0] == 6 || cardkeys[0] == 7)
                                {
                                    keyvalue = 7;
                                }
                                else if (cardkeys[0] == 12 || cardkeys[0] == 11)
                                {
                                    keyvalue = 13;
                                }

                                break;
                            // Original 6: natural 13 gives 7; 7 or 8 give 8.
                            case 6:
                                if (cardkeys[0] == 13)
                                {
                                    keyvalue = 7;
                                }
                                else if (cardkeys[0] == 7 || cardkeys[0] == 8)
                                {
                                    keyvalue = 8;
                                }

                                break;
                            // Original 7: natural 13 gives 7, natural 6 gives 8, and 8 or 9 give
                            // 9.
                            case 7:
                                if (cardkeys[0] == 13)
                                {
                                    keyvalue = 7;
                                }
                                else if (cardkeys[0] == 6)
                                {
                                    keyvalue = 8;
                                }
                                else if (cardkeys[0] == 8 || cardkeys[0] == 9)
                                {
                                    keyvalue = 9;
                                }

                                break;
                            // Original 12: natural 10 gives 12; 11 or 13 give 13, so the run never
                            // goes above 13.
                            case 12:
                                if (cardkeys[0] == 10)
                                {
                                    keyvalue = 12;
                                }
                                else if (cardkeys[0] == 11 ||
                                         cardkeys[0] == 13)
                                {
                                    keyvalue = 13;
                                }

                                break;
                            default:
                                if (fengRenPeiOriginalSortNum - cardkeys[0] == 2)
                                {
                                    keyvalue = fengRenPeiOriginalSortNum;
                                }
                                else if (fengRenPeiOriginalSortNum - cardkeys[0] == 1)
                                {
                                    keyvalue = fengRenPeiOriginalSortNum + 1;
                                }
                                else if (cardkeys[0] - fengRenPeiOriginalSortNum == 1 ||
                                         cardkeys[0] - fengRenPeiOriginalSortNum == 2)
                                {
                                    keyvalue = fengRenPeiOriginalSortNum + 2;
                                }

                                break;
                        }
                    }
                }
                else if (cardkeys.Count == 4)
                {
                    // Four keys with a joker key on top cannot be a run.
                    if (cardkeys[3] == 16 ||
                        cardkeys[3] == 15)
                    {
                        return false;
                    }

                    //雨露均沾在4组序号中的情况才成立.
                    if (feirenpeiCount >= 1 && feirenpeiCount == jipaiCount)
                    {
                        //非癞子的序号中有大于2张牌存在则不可能构成连对.
                        for (int i = 2; i >= 0; i--)
                        {
                            // Keys 0 to 2 are the naturals when key 14 is fourth; a natural key
                            // with three or more cards cannot be one pair of the run.
                            if (cardsStat[cardkeys[i]] > 2)
                            {
                                return false;
                            }
                        }

                        //保存结果.
                        var sortList = new List<int>();
                        // The three natural keys must span exactly two, e.g. [9,10,11] gives 11,
                        // or be 6, 7 and 13, which gives 7; the wilds only complete pairs.
                        sortList.Add(cardkeys[0]);
                        sortList.Add(cardkeys[1]);
                        sortList.Add(cardkeys[2]);
                        sortList.Sort();
                        if (sortList[0] == 6 && sortList[1] == 7 &&
                            sortList[2] == 13)
                        {
                            keyvalue = 7;
                        }
                        else if (sortList[2] - sortList[0] == 2)
                        {
                            keyvalue = sortList[2];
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

        //三代二 或者 四带二.
        public static bool IsSanDaiDui(List<int> cardkeys, Dictionary<int, int> cardsStat,
            Dictionary<int, List<int>> cardsDict, List<int> cards, int fengRenPeiNum, out int keyvalue)
        {
            // Tests five cards as a triple plus a pair, or as four plus one, and sets keyvalue to
            // the key of the triple or four; the result is keyvalue > 0.
            keyvalue = 0; //保存比较大小的最大值.
            //传入条件判断.
            if (cardkeys == null || cardsStat == null || cardsDict == null || cards == null ||
                cards.Count != 5)
            {
                // Anything but exactly five cards, or any null collection, fails.
                return false;
            }

            //癞子个数.
            var feirenpeiCount = GetFengRenPeiCount(cards, fengRenPeiNum);
            //已使用的癞子个数.
            var jipaiCount = GetJiPaiCount(cards, fengRenPeiNum);

            //只有两个序号.
            if (cardkeys.Count == 2)
            {
                // Two keys: the split of counts decides which key is the main group, and the
                // number of fengRenPeiNum cards limits which key that may be.
                switch (feirenpeiCount)
                {
                    // No wilds: 3+2 in either order, keyed by the triple, e.g. three 9s with two
                    // 12s give 9.
                    case 0:
                        if (cardsStat[cardkeys[0]] == 3 &&
                            cardsStat[cardkeys[1]] == 2)
                        {
                            //三代二.
                            keyvalue = cardkeys[0];
                        }
                        else if (cardsStat[cardkeys[1]] == 3 &&
                                 cardsStat[cardkeys[0]] == 2)
                        {
                            //三代二.
                            keyvalue = cardkeys[1];
                        }

                        break;
                    // One wild: 3+2 either way, or 1+4 where the higher key is the four and gives
                    // keyvalue.
                    case 1:
                        if (cardsStat[cardkeys[1]] == 2 &&
                            cardsStat[cardkeys[0]] == 3)
                        {
                            keyvalue = cardkeys[0]; //三代二.
                        }
                        else if (cardsStat[cardkeys[1]] == 3 &&
                                 cardsStat[cardkeys[0]] == 2)
                        {
                            keyvalue = cardkeys[1]; //三代二.
                        }
                        else if (cardsStat[cardkeys[1]] == 4 &&
                                 cardsStat[cardkeys[0]] == 1)
                        {
                            keyvalue = cardkeys[1]; //四带二.
                        }

                        break;
                    // Two wilds: only the higher key can be the main group, as 3 over 2 or 4 over
                    // 1.
                    case 2:
                        if (cardsStat[cardkeys[1]] == 3 &&
                            cardsStat[cardkeys[0]] == 2)
                        {
                            keyvalue = cardkeys[1]; //三代二.
                        }
                        else if (cardsStat[cardkeys[1]] == 4 &&
                                 cardsStat[cardkeys[0]] == 1)
                        {
                            keyvalue = cardkeys[1]; //四带二.
                        }

                        break;
                }
            }
            else if (cardkeys.Count == 3)
            {
                //雨露均沾在3组牌的情况下才成立.
                if (feirenpeiCount > 0 && feirenpeiCount == jipaiCount)
                {
                    // Three keys need every jipai card to be a fengRenPeiNum card.
                    switch (feirenpeiCount)
                    {
                        // One wild: if the top key is a joker key, two jokers are the pair and the
                        // wild lifts a natural pair to the triple; otherwise the naturals total
                        // four and the wild completes one group, 2+2 keying at the higher natural,
                        // 3+1 at key0 and 1+3 at key1.
                        case 1:
                            if (cardkeys[2] == 16 ||
                                cardkeys[2] == 15)
                            {
                                if (cardsStat[cardkeys[2]] == 2 &&
                                    cardsStat[cardkeys[0]] == 2)
                                {
                                    keyvalue = cardkeys[0]; //带王.
                                }
                            }
                            else if (cardsStat[cardkeys[0]] + cardsStat[cardkeys[1]] == 4)
                            {
                                if (cardsStat[cardkeys[1]] == 2 &&
                                    cardsStat[cardkeys[0]] == 2)
                                {
                                    keyvalue = cardkeys[1];
                                }
                                else if (cardsStat[cardkeys[0]] == 3)
                                {
                                    keyvalue = cardkeys[0];
                                }
                                else
                                {
                                    keyvalue = cardkeys[1];
                                }
                            }

                            break;
                        // Two wilds: with a joker pair on top the single natural becomes the
                        // triple; otherwise the naturals total three (1+2 or 2+1) and keyvalue is
                        // the higher natural.
                        case 2:
                            if (cardkeys[2] == 16 ||
                                cardkeys[2] == 15)
                            {
                                if (cardsStat[cardkeys[2]] == 2 &&
                                    cardsStat[cardkeys[0]] == 1)
                                {
                                    keyvalue = cardkeys[0];
                                }
                            }
                            else if (cardsStat[cardkeys[0]] + cardsStat[cardkeys[1]] == 3)
                            {
                                keyvalue = cardkeys[1];
                            }

                            break;
                        // Three wilds: two single naturals, keyed by the lower one.
                        case 3:
                            if (cardsStat[cardkeys[0]] + cardsStat[cardkeys[1]] == 2)
                            {
                                keyvalue = cardkeys[0];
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

        //顺子判定逻辑
        public static bool IsShunzi(List<int> cardkeys, Dictionary<int, int> cardsStat, Dictionary<int, List<int>> cardsDict,
            List<int> cards, int fengRenPeiNum, out int keyvalue)
        {
            // Tests five cards as a straight of distinct keys, wilds filling gaps, and sets
            // keyvalue to the top of the run; the result is keyvalue > 0.
            keyvalue = 0; //保存比较大小的 最大值.
            if (cardkeys == null || cardkeys.Count == 0 || cardsStat == null || cardsDict == null || cards == null ||
                cards.Count != 5)
            {
                return false;
            }

            // With cardkeys read in ascending order, checking the last key for 15 or 16 is enough
            // to keep jokers out.
            var shunziLastSortNum = cardkeys.Count - 1; //取出最大序号 判断最后一位不是大小王.
            if (cardkeys[shunziLastSortNum] == 16 ||
                cardkeys[shunziLastSortNum] == 15)
            {
                return false;
            }

            //最大序号为癞子序号时不参与张数判定.
            if (cardkeys[shunziLastSortNum] == 14)
            {
                // With key 14 on top the wild group may hold any number of cards, but every
                // natural key must hold exactly one, since a straight has no repeated key.
                for (int i = shunziLastSortNum - 1; i >= 0; i--)
                {
                    //存在任意一位的序列中不止一张牌则顺子不成立.
                    if (cardsStat[cardkeys[i]] != 1)
                    {
                        return false;
                    }
                }
            }
            else
            {
                // Without key 14 every key, the last included, must hold exactly one card.
                for (int i = shunziLastSortNum; i >= 0; i--)
                {
                    //存在任意一位的序列中不止一张牌则顺子不成立.
                    if (cardsStat[cardkeys[i]] != 1)
                    {
                        return false;
                    }
                }
            }

            var feirenpeiCount = GetFengRenPeiCount(cards, fengRenPeiNum);
            var jipaiCount = GetJiPaiCount(cards, fengRenPeiNum);
            var fengRenPeiOriginalSortNum = EggCardInfo.GetFengRenPeiOriginalSortNum(fengRenPeiNum);

            //验证通过则根据是否有癞子存在 来进行大小判断.
            var isValid = false;
            // specialFlag means one key-14 card is not a fengRenPeiNum card; it is then fixed in
            // the run at fengRenPeiOriginalSortNum instead of filling any gap.
            var specialFlag = false; //为true时需要把癞子的原始序号加入判断.

            // cardsShunziCount natural keys are copied from the front of cardkeys; the free wilds
            // are not placed, only required to fit within the span.
            var cardsShunziCount = 0;
            // Each branch pairs the key count with the jipai count: k natural keys need 5 - k
            // key-14 cards. When feirenpeiCount is one below jipaiCount, one key-14 card keeps its
            // original number through specialFlag.
            if (cardkeys.Count == 2 && jipaiCount == 4)
            {
                if (feirenpeiCount == 4)
                {
                    isValid = true;
                    cardsShunziCount = 1;
                }
                else if (feirenpeiCount == 3)
                {
                    isValid = true;
                    specialFlag = true;
                    cardsShunziCount = 1;
                }
            }
            else if (cardkeys.Count == 3 && jipaiCount == 3)
            {
                if (feirenpeiCount == 3)
                {
                    isValid = true;
                    cardsShunziCount = 2;
                }
                else if (feirenpeiCount == 2)
                {
                    isValid = true;
                    specialFlag = true;
                    cardsShunziCount = 2;
                }
            }
            else if (cardkeys.Count == 4 && jipaiCount == 2)
            {
                if (feirenpeiCount == 2)
                {
                    isValid = true;
                    cardsShunziCount = 3;
                }
                else if (feirenpeiCount == 1)
                {
                    isValid = true;
                    specialFlag = true;
                    cardsShunziCount = 3;
                }
            }
            else if (cardkeys.Count == 5)
            {
                // Five keys: all natural with jipaiCount 0, or jipaiCount 1 where the first four
                // keys are copied and the fifth is placed at its original number only if it is not
                // a fengRenPeiNum card.
                if (jipaiCount == 0)
                {
                    isValid = true;
                    cardsShunziCount = 5;
                }
                else if (jipaiCount == 1)
                {
                    isValid = true;
                    cardsShunziCount = 4;
                    if (feirenpeiCount == 0)
                    {
                        specialFlag = true;
                    }
                }
            }

            if (isValid)
            {
                var list = new List<int>();
                for (int i = 0; i < cardsShunziCount; i++)
                {
                    list.Add(cardkeys[i]);
                }

                if (specialFlag)
                {
                    list.Add(fengRenPeiOriginalSortNum);
                }

                // Sorted fixed keys topping at 13 with every other key at 9 or below are read as a
                // wrapped run with 13 below 6, keyed at 9, e.g. [6,8,13] gives 9.
                list.Sort();
                var sortCount = list.Count;
                //最大值为13时需要判断其余序号是否都不大于9.
                var valueBeyondTen13 = list[sortCount - 1] == 13;
                if (valueBeyondTen13)
                {
                    for (int i = sortCount - 2; i >= 0; i--)
                    {
                        if (list[i] > 9)
                        {
                            valueBeyondTen13 = false;
                            break;
                        }
                    }
                }

                if (valueBeyondTen13)
                {
                    keyvalue = 9;
                }
                else if (list[sortCount - 1] - list[0] < 5)
                {
                    // Otherwise the fixed keys must fit a span of five; the run is anchored at the
                    // lowest key and keyed four above it, capped at 13, e.g. [8,10] gives 12 and
                    // [10,13] gives 13. Keys five or more apart leave keyvalue 0.
                    keyvalue = list[0] + 4 < 14 ? list[0] + 4 : 13;
                }
            }

            if (keyvalue > 0)
            {
                return true;
            }

            return false;
        }

        #endregion

        #region 牌面分析.

        //有多少个癞子.
        public static int GetFengRenPeiCount(List<int> cardsList, int fengRenPeiNum)
        {
            // Counts cards exactly equal to fengRenPeiNum; a null list gives 0. The classifiers
            // compare it with GetJiPaiCount to see whether the key-14 group is made only of such
            // cards.
            var fengrenpeiCount = 0;
            if (cardsList != null)
            {
                var cardsCount = cardsList.Count;
                for (int ij = 0; ij < cardsCount; ij++)
                {
                    if (cardsList[ij] == fengRenPeiNum)
                    {
                        fengrenpeiCount++;
                    }
                }
            }

            return fengrenpeiCount;
        }

        //用了多少个癞子.
        private static int GetJiPaiCount(List<int> cardsList, int fengRenPeiNum)
        {
            // Counts cards accepted by EggCardInfo.GetIsJiPaiByServerNum for this fengRenPeiNum; a
            // null list gives 0.
            var count = 0;
            if (cardsList != null)
            {
                var cardsCount = cardsList.Count;
                for (int i = 0; i < cardsCount; i++)
                {
                    if (EggCardInfo.GetIsJiPaiByServerNum(cardsList[i], fengRenPeiNum))
                    {
                        count = count + 1;
                    }
                }
            }

            return count;
        }

        //判断所有牌是否颜色一致 返回是否的bool.
        private static bool IsSameColor(List<int> cardsList, int fengRenPeiNum)
        {
            // Null or empty gives false; one card, or a list made only of fengRenPeiNum cards,
            // gives true without reading any suit.
            if (cardsList != null && cardsList.Count > 0)
            {
                var cardsCount = cardsList.Count;
                if (cardsCount == 1)
                {
                    return true;
                }

                if (GetFengRenPeiCount(cardsList, fengRenPeiNum) == cardsCount)
                {
                    return true;
                }

                //取得第一位牌的信息.
                var firstColor = -1;
                // The reference suit comes from the first card that is not fengRenPeiNum;
                // fengRenPeiNum cards never break the match.
                for (int i = 0; i < cardsCount; i++)
                {
                    if (cardsList[i] != fengRenPeiNum)
                    {
                        firstColor = EggCardInfo.GetCardColor(cardsList[i]);
                        break;
                    }
                }

                if (firstColor == -1)
                {
                    return false;
                }

                //顺序比较第一位的花色 存在不一致的情况则立即返回.
                var isSameColor = true;
                // Starting at index 1 is enough: index 0 is either the reference card or a skipped
                // fengRenPeiNum card.
                for (int i = 1; i < cardsCount; i++)
                {
                    if (cardsList[i] != fengRenPeiNum && firstColor != EggCardInfo.GetCardColor(cardsList[i]))
                    {
                        isSameColor = false;
                        break;
                    }
                }

                return isSameColor;
            }

            return false;
        }

        //在顺子基础上加一个判断是否为同花顺的牌型.
        private static bool IsSameColorShunzi(List<int> cardkeys, Dictionary<int, int> cardsStat,
            Dictionary<int, List<int>> cardsDict,
            List<int> cards, int fengRenPeiNum, out int keyvalue)
        {
            // Both checks always run and keyvalue comes from IsShunzi, so a straight that is not
            // all one suit returns false yet leaves keyvalue set; GetCardType then calls IsShunzi
            // again, which sets it anew.
            keyvalue = 0;
            var isSameColor = IsSameColor(cards, fengRenPeiNum);
            var isShunzi = IsShunzi(cardkeys, cardsStat, cardsDict, cards, fengRenPeiNum, out keyvalue);
            return isShunzi && isSameColor;
        }

        //检测是否s可以出 传入的都是排过序的
        public static bool CanSend(List<int> cards, List<int> upcards, int mycardtype, int upcardtype,
            int mycardvalue, int upcardvalue, int fengRenPeiNum, out bool isTonghua)
        {
            // Decides whether my play (cards, mycardtype, mycardvalue) beats the previous one,
            // with types and values as GetCardType produced them. isTonghua reports whether my
            // play is a bomb graded BOMB_TYPE_TONGHUA.
            isTonghua = false;
            int byVal;
            // Graded before the empty-table check, so isTonghua is set even when nothing is on the
            // table.
            if (mycardtype == 13 &&
                GetBombType(cards, fengRenPeiNum, out byVal, mycardvalue) == BOMB_TYPE_TONGHUA)
            {
                //出牌的炸弹是同花.
                isTonghua = true;
            }

            //上家没有牌要管上.
            if (upcardtype == 0 && mycardtype > 0)
            {
                // upcardtype 0 means the table is empty, so any legal play may be led.
                return true;
            }

            //当前玩家管其他玩家的牌时先判断要出的牌型是否合法.
            if (mycardtype == 0)
            {
                // From here on there is something to beat, and an illegal play never does.
                return false; //自己要出的牌型为非法牌型.
            }

            //王炸管不起.
            if (upcardtype == 14)
            {
                // A joker bomb on the table cannot be beaten, not even by another.
                return false;
            }

            //王炸.
            if (mycardtype == 14)
            {
                // A joker bomb beats every other type.
                return true;
            }

            //上家出的不是炸弹 自己出的是那么直接返回true 代表可以管上.
            if (upcardtype < 13 &&
                mycardtype >= 13)
            {
                // Any bomb beats any non-bomb play.
                return true;
            }

            //上家出的是炸弹 则需要根据炸弹的类型进行判断.
            if (upcardtype >= 13 &&
                mycardtype >= 13)
            {
                // Two bombs: the grade decides first, then the grade's key, e.g. a six-card bomb
                // (grade 4) beats a same-suit straight (grade 3) whatever the keys, and four 11s
                // beat four 9s. Equal grade and key loses.
                int myValue;
                var myBombType = GetBombType(cards, fengRenPeiNum, out myValue, mycardvalue);
                if (myBombType == BOMB_TYPE_TONGHUA)
                {
                    isTonghua = true;
                }

                int upValue;
                var upBombType = GetBombType(upcards, fengRenPeiNum, out upValue, upcardvalue);
                if (myBombType > upBombType)
                {
                    return true;
                }
                else if (myBombType == upBombType && myValue > upValue)
                {
                    return true;
                }

                return false;
            }

            //同牌型比较大小.
            if (upcardtype == mycardtype && mycardvalue > upcardvalue)
            {
                // Same type with a strictly higher value wins only for the listed types; differing
                // non-bomb types and equal values cannot beat. Card counts are not compared here.
                if (upcardtype == 1 || upcardtype == 2 ||
                    upcardtype == 3 ||
                    upcardtype == 5 || upcardtype == 6 ||
                    upcardtype == 7 ||
                    upcardtype == 8)
                {
                    return true;
                }
            }

            return false;
        }

        //根据传入的头牌结合当前已经出的牌的状态信息来进行炸弹的牌型判定.
        public static int GetBombType(List<int> allcards, int fengRenPeiNum, out int keyvalue, int cardvalue)
        {
            //相同序号的牌之间和花色没有关系 可以通过序号来统一进行牌之间的出牌判定.
            keyvalue = 0;
            // Groups the cards as GetCardType does and grades them; cardvalue is the keyvalue
            // GetCardType gave and serves as the key of a same-suit straight. Null or empty input
            // is BOMB_TYPE_NULL.
            if (allcards == null || allcards.Count == 0)
            {
                return BOMB_TYPE_NULL;
            }

            Dictionary<int, List<int>> cardsDict;
            Dictionary<int, int> cardsStat;
            List<int> cardkeys;
            DDZSuperGuanEggCardHelperVersion2.GetCardsInfo(allcards, fengRenPeiNum, out cardsDict, out cardsStat,
                out cardkeys);

            return GetBombType(cardkeys, cardsStat, cardsDict, allcards, fengRenPeiNum, out keyvalue, cardvalue);
        }

        //统计同花牌列表之间的花色.
        public static int GetTongHuaColor(List<int> allcards, int fengRenPeiNum)
        {
            // Returns the suit of the first card that is not fengRenPeiNum, or -1 for a null,
            // empty or all-fengRenPeiNum list; the other cards' suits are not checked.
            if (allcards == null || allcards.Count == 0)
            {
                return -1;
            }

            var count = allcards.Count;
            for (int i = 0; i < count; i++)
            {
                if (allcards[i] != fengRenPeiNum)
                {
                    return EggCardInfo.GetCardColor(allcards[i]);
                }
            }

            return -1;
        }

        //获取炸弹类型通过牌长度.
        private static int GetBombTypeByCardsCount(int cardsCount)
        {
            // Bomb size to grade: 4 to 12 cards map in order, any other count to BOMB_TYPE_NULL.
            // BOMB_TYPE_TONGHUA never comes from here; only the private GetBombType assigns it.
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
                case 11:
                    return BOMB_TYPE_SHIYIXING;
                case 12:
                    return BOMB_TYPE_SHIERXING;
                default:
                    return BOMB_TYPE_NULL;
            }
        }

        //根据传入的大小序列决定炸弹类型.
        private static int GetBombType(List<int> cardkeys, Dictionary<int, int> cardsStat, Dictionary<int, List<int>> cardsDict,
            List<int> cards, int fengRenPeiNum, out int keyvalue, int cardvalue = 0)
        {
            // Grades a bomb from its grouping. keyvalue is what CanSend compares inside one grade;
            // cardvalue is the key GetCardType already found and is used only for same-suit
            // straights.
            keyvalue = 0;
            if (cardsStat == null || cardsStat.Count == 0)
            {
                return BOMB_TYPE_NULL;
            }

            // One key with four or more cards: a plain bomb graded by size and keyed by that key,
            // e.g. six 10s give BOMB_TYPE_LIUXING with key 10.
            if (cardkeys.Count == 1 && cards.Count > 3)
            {
                keyvalue = cardkeys[0];
                //癞子五星炸.
                if (cards.Count == 5 && GetFengRenPeiCount(cards, fengRenPeiNum) == 4)
                {
                    // Five cards on one key, four of them fengRenPeiNum cards, grade as
                    // BOMB_TYPE_TONGHUA with key 13, ranking with same-suit straights.
                    keyvalue = 13;
                    return BOMB_TYPE_TONGHUA;
                }

                return GetBombTypeByCardsCount(cards.Count);
            }
            else if (cardkeys.Count == 2 && cards.Count > 3)
            {
                // Two keys, key 14 on top, and the two groups are all the cards. If key 14 holds
                // only fengRenPeiNum cards it is a plain bomb of the natural key, except the 1+4
                // five-card set, which grades BOMB_TYPE_TONGHUA; if key 14 matches the jipai count
                // instead, it is read as a same-suit straight keyed by cardvalue.
                if (cardkeys[1] == 14 &&
                    cardsStat[cardkeys[1]] + cardsStat[cardkeys[0]] == cards.Count)
                {
                    //第2个序号为癞子序号.
                    if (GetFengRenPeiCount(cards, fengRenPeiNum) == cardsStat[cardkeys[1]])
                    {
                        keyvalue = cardkeys[0];
                        if (cards.Count == 5 && cardsStat[cardkeys[0]] == 1)
                        {
                            return BOMB_TYPE_TONGHUA;
                        }

                        return GetBombTypeByCardsCount(cards.Count);
                    }
                    else if (GetJiPaiCount(cards, fengRenPeiNum) == cardsStat[cardkeys[1]])
                    {
                        keyvalue = cardvalue;
                        return BOMB_TYPE_TONGHUA;
                    }
                }
            }
            //通过顺子方式判断出 根据传入的cardvalue决定牌型.
            else if (cardkeys.Count > 2 && cardvalue > 0)
            {
                // Three or more keys can only be a same-suit straight; its key comes from
                // cardvalue, and with cardvalue 0 the set grades BOMB_TYPE_NULL.
                keyvalue = cardvalue;
                return BOMB_TYPE_TONGHUA;
            }

            // Fewer than four cards, or two keys that fit none of the shapes above, are no bomb.
            return BOMB_TYPE_NULL;
        }

        #endregion

        #region 提示可供选择组合.

        //获取所有集合列表信息.
        public static List<EggCardGroup> GetAllCardGroup(List<int> selectedCardList, int fengRenPeiNum)
        {
            // Lists both readings of a six-card selection that is a plane and consecutive pairs at
            // once, so the player can pick one; any other selection gives an empty list.
            List<EggCardGroup> cardGroups = new List<EggCardGroup>();
            if (selectedCardList == null || selectedCardList.Count == 0)
            {
                return cardGroups;
            }

            Dictionary<int, List<int>> cardsDict;
            Dictionary<int, int> cardsStat;
            List<int> cardsKeys;
            DDZSuperGuanEggCardHelperVersion2.GetCardsInfo(selectedCardList, fengRenPeiNum, out cardsDict, out cardsStat,
                out cardsKeys);

            var cardsCount = selectedCardList.Count;
            // Only six-card selections are considered.
            if (cardsCount == 6)
            {
                if (cardsKeys.Count == 2)
                {
                    // A joker group rules out both readings.
                    if (cardsKeys[1] == 16 || cardsKeys[1] == 15)
                    {
                        return cardGroups;
                    }

                    var feirenpeiCount = GetFengRenPeiCount(selectedCardList, fengRenPeiNum);
                    var jipaiCount = GetJiPaiCount(selectedCardList, fengRenPeiNum);
                    // Two keys: a natural pair plus four key-14 cards, two of them fengRenPeiNum
                    // cards.
                    if (feirenpeiCount == 2 && jipaiCount == 4 &&
                        cardsStat[cardsKeys[0]] == 2)
                    {
                        // The selection is listed only if both classifiers accept it; keyvalue and
                        // keyvalue2 are passed to the two groups.
                        if (IsFeijhi0(cardsKeys, cardsStat, cardsDict, selectedCardList, fengRenPeiNum, out var keyvalue)
                            && IsLiandui(cardsKeys, cardsStat, cardsDict, selectedCardList, fengRenPeiNum,
                                out var keyvalue2))
                        {
                            //飞机组合.
                            var jipaiList = GetPureJiPaiList(cardsDict[cardsKeys[1]], fengRenPeiNum);
                            // Plane reading: the two pure wild cards and the natural pair are
                            // kept, and two extra cards built with the flag argument true, from
                            // jipaiList[1] % 13 and from the natural pair's second card % 13,
                            // stand for the two fengRenPeiNum cards. jipaiList has to hold at
                            // least two cards here.
                            var cardList0 = new List<EggCardInfo>()
                            {
                                new EggCardInfo(jipaiList[0], fengRenPeiNum), new EggCardInfo(jipaiList[1], fengRenPeiNum),
                                new EggCardInfo(cardsDict[cardsKeys[0]][0], fengRenPeiNum),
                                new EggCardInfo(cardsDict[cardsKeys[0]][1], fengRenPeiNum),
                                new EggCardInfo(jipaiList[1] % 13, fengRenPeiNum, true),
                                new EggCardInfo(cardsDict[cardsKeys[0]][1] % 13, fengRenPeiNum, true)
                            };
                            // The list is reordered by CardCommon.GetEggCardShunziListSorted
                            // before it is wrapped in a group.
                            cardList0 = CardCommon.GetEggCardShunziListSorted(cardList0);
                            cardGroups.Add(new EggCardGroup(cardList0, CardGroupType.AIRCRAFT_CARD, keyvalue));
                            //连对组合.
                            var tempServerNum = EggCardInfo.GetOneTempServerNumBySortNum(
                                GetFeijiAndLiandui4JipaiFixedSortNum(
                                    EggCardInfo.GetFengRenPeiOriginalSortNum(fengRenPeiNum), cardsKeys[0]));
                            // Pairs reading: both fengRenPeiNum cards become one server number
                            // from GetOneTempServerNumBySortNum, for the third pair's sort number
                            // from GetFeijiAndLiandui4JipaiFixedSortNum.
                            var cardList1 = new List<EggCardInfo>()
                            {
                                new EggCardInfo(jipaiList[0], fengRenPeiNum), new EggCardInfo(jipaiList[1], fengRenPeiNum),
                                new EggCardInfo(cardsDict[cardsKeys[0]][0], fengRenPeiNum),
                                new EggCardInfo(cardsDict[cardsKeys[0]][1], fengRenPeiNum),
                                new EggCardInfo(tempServerNum, fengRenPeiNum, true),
                                new EggCardInfo(tempServerNum, fengRenPeiNum, true)
                            };

                            cardList1 = CardCommon.GetEggCardShunziListSorted(cardList1);
                            cardGroups.Add(new EggCardGroup(cardList1, CardGroupType.LIANDUI_CARD, keyvalue2));
                        }
                    }
                }
                else if (cardsKeys.Count == 3)
                {
                    if (cardsKeys[2] == 16 || cardsKeys[2] == 15)
                    {
                        return cardGroups;
                    }

                    var feirenpeiCount = GetFengRenPeiCount(selectedCardList, fengRenPeiNum);
                    var jipaiCount = GetJiPaiCount(selectedCardList, fengRenPeiNum);
                    // Three keys: two natural pairs plus two fengRenPeiNum cards under the third
                    // key.
                    if (feirenpeiCount == 2 && jipaiCount == 2 &&
                        cardsStat[cardsKeys[0]] == 2 &&
                        cardsStat[cardsKeys[1]] == 2)
                    {
                        // In the plane reading each natural pair gains one extra card built from
                        // its second card % 13, so both become triples; in the pairs reading both
                        // fengRenPeiNum cards become the third pair.
                        if (IsFeijhi0(cardsKeys, cardsStat, cardsDict, selectedCardList, fengRenPeiNum, out var keyvalue)
                            && IsLiandui(cardsKeys, cardsStat, cardsDict, selectedCardList, fengRenPeiNum,
                                out var keyvalue2))
                        {
                            //飞机组合.
                            var cardList0 = new List<EggCardInfo>()
                            {
                                new EggCardInfo(cardsDict[cardsKeys[0]][0], fengRenPeiNum),
                                new EggCardInfo(cardsDict[cardsKeys[0]][1], fengRenPeiNum),
                                new EggCardInfo(cardsDict[cardsKeys[1]][0], fengRenPeiNum),
                                new EggCardInfo(cardsDict[cardsKeys[1]][1], fengRenPeiNum),
                                new EggCardInfo(cardsDict[cardsKeys[0]][1] % 13, fengRenPeiNum, true),
                                new EggCardInfo(cardsDict[cardsKeys[1]][1] % 13, fengRenPeiNum, true)
                            };
                            cardList0 = CardCommon.GetEggCardShunziListSorted(cardList0);
                            cardGroups.Add(new EggCardGroup(cardList0, CardGroupType.AIRCRAFT_CARD, keyvalue));
                            //连对组合.
                            var tempServerNum = EggCardInfo.GetOneTempServerNumBySortNum(
                                GetFeijiAndLiandui2FengRenPeiFixedSortNum( cardsKeys[0],
                                    cardsKeys[1]));
                            // The third pair's sort number comes from the two natural keys, e.g. 8
                            // and 9 give 10.
                            var cardList1 = new List<EggCardInfo>()
                            {
                                new EggCardInfo(cardsDict[cardsKeys[0]][0], fengRenPeiNum),
                                new EggCardInfo(cardsDict[cardsKeys[0]][1], fengRenPeiNum),
                                new EggCardInfo(cardsDict[cardsKeys[1]][0], fengRenPeiNum),
                                new EggCardInfo(cardsDict[cardsKeys[1]][1], fengRenPeiNum),
                                new EggCardInfo(tempServerNum, fengRenPeiNum, true),
                                new EggCardInfo(tempServerNum, fengRenPeiNum, true)
                            };

                            cardList1 = CardCommon.GetEggCardShunziListSorted(cardList1);
                            cardGroups.Add(new EggCardGroup(cardList1, CardGroupType.LIANDUI_CARD, keyvalue2));
                        }
                    }
                }
            }

            return cardGroups;
        }

        //获取纯癞子列表.
        private static List<int> GetPureJiPaiList(List<int> cards, int fengRenPeiNum)
        {
            // Keeps, in input order, the cards accepted by EggCardInfo.GetIsPureJiPaiByServerNum;
            // null or empty gives an empty list. The hint and display code use these as natural
            // cards of fengRenPeiOriginalSortNum.
            List<int> resultList = new List<int>();
            if (cards != null && cards.Count > 0)
            {
                var count = cards.Count;
                for (int i = 0; i < count; i++)
                {
                    if (EggCardInfo.GetIsPureJiPaiByServerNum(cards[i], fengRenPeiNum))
                    {
                        resultList.Add(cards[i]);
                    }
                }
            }

            return resultList;
        }

        //根据匹配牌号生成用来匹配飞机和连对的不可变牌值.
        private static int GetFeijiAndLiandui4JipaiFixedSortNum(int fengRenPeiOriginalSortNum, int cardKeys0Value)
        {
            //修正值.
            if (fengRenPeiOriginalSortNum == 13 && cardKeys0Value == 6)
            {
                // Third pair's sort number for a natural key beside the wild's original number: 13
                // with 6 either way gives 7, 12 with 13 either way gives 11, otherwise one above
                // the higher of the two, e.g. natural 9 and original 8 give 10. Keys that are not
                // adjacent give 0.
                return 7;
            }
            else if (fengRenPeiOriginalSortNum == 6 && cardKeys0Value == 13)
            {
                return 7;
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

        //得到两张癞子修正后的飞机和连对序號.
        private static int GetFeijiAndLiandui2FengRenPeiFixedSortNum(int cardKeys0Value, int cardkeys1Value)
        {
            //修正值.
            if (cardkeys1Value == 13 && cardKeys0Value == 12)
            {
                // Third pair for two natural keys: 12 and 13 give 11, 6 and 13 give 7, other
                // adjacent keys give one above the higher, e.g. 8 and 9 give 10. Keys that are not
                // adjacent, such as 8 and 10, give 0.
                return 11;
            }
            else if (cardkeys1Value == 13 && cardKeys0Value == 6)
            {
                return 7;
            }
            else if (cardkeys1Value - cardKeys0Value == 1)
            {
                return cardkeys1Value + 1;
            }

            return 0;
        }

        //获取当前牌面按照3顺来的话是否3张都有.
        private static bool CanFind3NeedSortCard(Dictionary<int, List<int>> cardsDict, int fengRenPeiNum, List<int> pureJiPaiList,
            int needSortValue, List<int> resultCards, ref int fengRenPeiCount)
        {
            // Tries to append three cards of needSortValue to resultCards, using fengRenPeiNum
            // copies for what is short and taking them off fengRenPeiCount. Each branch adds all
            // three or nothing, so a failed call leaves resultCards unchanged; cardsDict and
            // pureJiPaiList are only read, so several groups may pick the same cards.
            var isSuccess = false;
            if (cardsDict == null)
            {
                return false;
            }

            var fengRenPeiOriginalSortNum = EggCardInfo.GetFengRenPeiOriginalSortNum(fengRenPeiNum);
            var pureJipaiCount = pureJiPaiList.Count;
            // Own cards first: one needs two wilds, two need one, and three or more give the first
            // three with no wild.
            if (cardsDict.ContainsKey(needSortValue))
            {
                if (cardsDict[needSortValue].Count == 1)
                {
                    if (fengRenPeiCount > 1)
                    {
                        resultCards.Add(cardsDict[needSortValue][0]);
                        resultCards.Add(fengRenPeiNum);
                        resultCards.Add(fengRenPeiNum);
                        isSuccess = true;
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
                        isSuccess = true;
                        fengRenPeiCount = fengRenPeiCount - 1;
                    }
                }
                else
                {
                    resultCards.Add(cardsDict[needSortValue][0]);
                    resultCards.Add(cardsDict[needSortValue][1]);
                    resultCards.Add(cardsDict[needSortValue][2]);
                    isSuccess = true;
                }
            }

            // If that fails and needSortValue is the wild's original number, pure wild cards serve
            // as naturals with the same top-up rules. There is no all-wild fallback, so a triple
            // needs at least one natural or pure card.
            if (!isSuccess && fengRenPeiOriginalSortNum == needSortValue && pureJipaiCount > 0)
            {
                if (pureJipaiCount == 1)
                {
                    if (fengRenPeiCount > 1)
                    {
                        resultCards.Add(pureJiPaiList[0]);
                        resultCards.Add(fengRenPeiNum);
                        resultCards.Add(fengRenPeiNum);
                        isSuccess = true;
                        fengRenPeiCount = fengRenPeiCount - 2;
                    }
                }
                else if (pureJipaiCount == 2)
                {
                    if (fengRenPeiCount > 0)
                    {
                        resultCards.Add(pureJiPaiList[0]);
                        resultCards.Add(pureJiPaiList[1]);
                        resultCards.Add(fengRenPeiNum);
                        isSuccess = true;
                        fengRenPeiCount = fengRenPeiCount - 1;
                    }
                }
                else
                {
                    resultCards.Add(pureJiPaiList[0]);
                    resultCards.Add(pureJiPaiList[1]);
                    resultCards.Add(pureJiPaiList[2]);
                    isSuccess = true;
                }
            }

            return isSuccess;
        }

        //获取当前牌面按照2顺来的话是否2张都有.
        private static bool CanFind2NeedSortCard(Dictionary<int, List<int>> cardsDict, int fengRenPeiNum, List<int> pureJiPaiList,
            int needSortValue, List<int> resultCards, ref int fengRenPeiCount)
        {
            // Appends a pair of needSortValue by the same rules as the triple finder, plus a last
            // resort of two fengRenPeiNum copies; each attempt adds both cards or nothing.
            var isSuccess = false;
            if (cardsDict == null)
            {
                return false;
            }

            var fengRenPeiOriginalSortNum = EggCardInfo.GetFengRenPeiOriginalSortNum(fengRenPeiNum);
            var pureJipaiCount = pureJiPaiList.Count;
            if (cardsDict.ContainsKey(needSortValue))
            {
                // One own card takes one wild; two or more give the first two.
                if (cardsDict[needSortValue].Count == 1)
                {
                    if (fengRenPeiCount > 0)
                    {
                        resultCards.Add(cardsDict[needSortValue][0]);
                        resultCards.Add(fengRenPeiNum);
                        isSuccess = true;
                        fengRenPeiCount = fengRenPeiCount - 1;
                    }
                }
                else
                {
                    resultCards.Add(cardsDict[needSortValue][0]);
                    resultCards.Add(cardsDict[needSortValue][1]);
                    isSuccess = true;
                }
            }

            if (!isSuccess && fengRenPeiOriginalSortNum == needSortValue && pureJipaiCount > 0)
            {
                if (pureJipaiCount == 1)
                {
                    if (fengRenPeiCount > 0)
                    {
                        resultCards.Add(pureJiPaiList[0]);
                        resultCards.Add(fengRenPeiNum);
                        isSuccess = true;
                        fengRenPeiCount = fengRenPeiCount - 1;
                    }
                }
                else
                {
                    resultCards.Add(pureJiPaiList[0]);
                    resultCards.Add(pureJiPaiList[1]);
                    isSuccess = true;
                }
            }

            // Nothing of the key at all: two fengRenPeiNum copies make the pair if at least two
            // are left.
            if (!isSuccess && fengRenPeiCount > 1)
            {
                resultCards.Add(fengRenPeiNum);
                resultCards.Add(fengRenPeiNum);
                isSuccess = true;
                fengRenPeiCount = fengRenPeiCount - 2;
            }

            return isSuccess;
        }

        //获取当前牌面按照单顺来的话是否有该张.
        private static bool CanFindANeedSortCard(Dictionary<int, List<int>> cardsDict, int fengRenPeiNum, List<int> pureJiPaiList,
            int needSortValue, List<int> resultCards, ref int fengRenPeiCount)
        {
            // Appends one card of needSortValue: an own card, else a pure wild card when the key
            // is the original number, else one fengRenPeiNum copy.
            var isSuccess = false;
            if (cardsDict == null)
            {
                return false;
            }

            var fengRenPeiOriginalSortNum = EggCardInfo.GetFengRenPeiOriginalSortNum(fengRenPeiNum);
            var pureJipaiCount = pureJiPaiList.Count;
            if (cardsDict.ContainsKey(needSortValue))
            {
                resultCards.Add(cardsDict[needSortValue][0]);
                isSuccess = true;
            }

            if (!isSuccess && fengRenPeiOriginalSortNum == needSortValue && pureJipaiCount > 0)
            {
                resultCards.Add(pureJiPaiList[0]);
                isSuccess = true;
            }

            if (!isSuccess && fengRenPeiCount > 0)
            {
                resultCards.Add(fengRenPeiNum);
                isSuccess = true;
                fengRenPeiCount = fengRenPeiCount - 1;
            }

            return isSuccess;
        }

        //顺子的时候还需要多传入一个根据花色进行的牌集合.
        private static bool CanFindANeedSortAndColorCard(Dictionary<int, List<int>> cardsDict, int fengRenPeiNum,
            List<int> pureJiPaiList, int needSortValue, int needColor, List<int> resultCards, ref int fengRenPeiCount)
        {
            // Like the single finder, but the own or pure card must have suit needColor; a
            // fengRenPeiNum copy is accepted whatever its suit, so wilds can complete a same-suit
            // run.
            var isSuccess = false;
            if (cardsDict == null)
            {
                return false;
            }

            var fengRenPeiOriginalSortNum = EggCardInfo.GetFengRenPeiOriginalSortNum(fengRenPeiNum);
            var pureJipaiCount = pureJiPaiList.Count;
            if (cardsDict.ContainsKey(needSortValue))
            {
                var cardList = cardsDict[needSortValue];
                var count = cardList.Count;
                // Takes the first card of the key in needColor; other suits of the same key are
                // passed over.
                for (int i = 0; i < count; i++)
                {
                    if (EggCardInfo.GetCardColor(cardList[i]) == needColor)
                    {
                        resultCards.Add(cardList[i]);
                        isSuccess = true;
                        break;
                    }
                }
            }

            if (!isSuccess && fengRenPeiOriginalSortNum == needSortValue && pureJipaiCount > 0)
            {
                var count = pureJipaiCount;
                for (int i = 0; i < count; i++)
                {
                    if (EggCardInfo.GetCardColor(pureJiPaiList[i]) == needColor)
                    {
                        resultCards.Add(pureJiPaiList[i]);
                        isSuccess = true;
                        break;
                    }
                }
            }

            if (!isSuccess && fengRenPeiCount > 0)
            {
                resultCards.Add(fengRenPeiNum);
                isSuccess = true;
                fengRenPeiCount = fengRenPeiCount - 1;
            }

            return isSuccess;
        }

        //刚板 6张.
        public static List<EggCardTongHuaShunGroup> GetGangbanGroups(List<int> allcards, int fengRenPeiNum)
        {
            // Lists each two-triple run the hand can make, one group per top key from 13 down to
            // 6, tagged with that top key. The fengRenPeiNum count is reset for every top key, so
            // groups are independent and may share cards.
            List<EggCardTongHuaShunGroup> tongHuaGroups = new List<EggCardTongHuaShunGroup>();
            if (allcards == null || allcards.Count < 6)
            {
                return tongHuaGroups;
            }

            Dictionary<int, List<int>> cardsDict;
            Dictionary<int, int> cardStats;
            List<int> cardKeys;
            DDZSuperGuanEggCardHelperVersion2.GetCardsInfo(allcards, fengRenPeiNum, out cardsDict, out cardStats,
                out cardKeys);

            if (cardKeys.Count >= 2)
            {
                //从13开始向下遍历 根据递补的方式来.
                var fengrenPeiCount = GetFengRenPeiCount(allcards, fengRenPeiNum);
                var pureJiPaiList = GetPureJiPaiList(allcards, fengRenPeiNum);
                for (int i = 13; i >= 6; i--)
                {
                    //tempresult保存目前存在的癞子数量 方便后续的判断还原.
                    var tempresult = fengrenPeiCount;
                    // resultList is new per top key; the finder only appends, so a run that fails
                    // halfway has fewer than six cards and is dropped below.
                    List<int> resultList = new List<int>();
                    //头序号为6时与13组合.
                    if (i == 6)
                    {
                        // Top key 6 wraps: triples at 13 first, then at 6.
                        if (CanFind3NeedSortCard(cardsDict, fengRenPeiNum, pureJiPaiList, 13,
                                resultList, ref tempresult))
                        {
                            CanFind3NeedSortCard(cardsDict, fengRenPeiNum, pureJiPaiList, 6,
                                resultList, ref tempresult);
                        }
                    }
                    else
                    {
                        //刚板需要2个序列.
                        for (int j = 0; j < 2; j++)
                        {
                            // Other top keys need triples at i and i - 1, stopping at the first
                            // miss, e.g. i = 10 tries 10 then 9.
                            if (!CanFind3NeedSortCard(cardsDict, fengRenPeiNum, pureJiPaiList, i - j, resultList,
                                    ref tempresult))
                            {
                                break;
                            }
                        }
                    }

                    // Only complete six-card results become groups.
                    if (resultList.Count == 6)
                    {
                        tongHuaGroups.Add(new EggCardTongHuaShunGroup(resultList, i));
                    }
                }
            }

            return tongHuaGroups;
        }

        //木板 6张.
        public static List<EggCardTongHuaShunGroup> GetMubanGroups(List<int> allcards, int fengRenPeiNum)
        {
            // Lists each three-pair run, top keys 13 down to 7; at 7 the run is 13, 7, 6. The same
            // reset and sharing rules as GetGangbanGroups apply.
            List<EggCardTongHuaShunGroup> tongHuaGroups = new List<EggCardTongHuaShunGroup>();
            if (allcards == null || allcards.Count < 6)
            {
                return tongHuaGroups;
            }

            Dictionary<int, List<int>> cardsDict;
            Dictionary<int, int> cardStats;
            List<int> cardKeys;
            DDZSuperGuanEggCardHelperVersion2.GetCardsInfo(allcards, fengRenPeiNum, out cardsDict, out cardStats,
                out cardKeys);

            if (cardKeys.Count >= 2)
            {
                //从13开始向下遍历 根据递补的方式来.
                var fengrenPeiCount = GetFengRenPeiCount(allcards, fengRenPeiNum);
                var pureJiPaiList = GetPureJiPaiList(allcards, fengRenPeiNum);
                for (int i = 13; i >= 7; i--)
                {
                    //tempresult保存目前存在的癞子数量 方便后续的判断还原.
                    var tempresult = fengrenPeiCount;
                    List<int> resultList = new List<int>();
                    //头序号为7时与13组合.
                    if (i == 7)
                    {
                        // The pair at 13 is found first; only then are 7 and 6 tried.
                        if (CanFind2NeedSortCard(cardsDict, fengRenPeiNum, pureJiPaiList, 13,
                                resultList, ref tempresult))
                        {
                            for (int j = 0; j < 2; j++)
                            {
                                if (!CanFind2NeedSortCard(cardsDict, fengRenPeiNum, pureJiPaiList, i - j, resultList,
                                        ref tempresult))
                                {
                                    break;
                                }
                            }
                        }
                    }
                    else
                    {
                        //木板 需要3个序列补充.
                        for (int j = 0; j < 3; j++)
                        {
                            // Other top keys need pairs at i, i - 1 and i - 2, e.g. i = 11 tries
                            // 11, 10, 9.
                            if (!CanFind2NeedSortCard(cardsDict, fengRenPeiNum, pureJiPaiList, i - j, resultList,
                                    ref tempresult))
                            {
                                break;
                            }
                        }
                    }

                    if (resultList.Count == 6)
                    {
                        tongHuaGroups.Add(new EggCardTongHuaShunGroup(resultList, i));
                    }
                }
            }

            return tongHuaGroups;
        }

        //普通5顺子.
        public static List<EggCardTongHuaShunGroup> GetPureShunziGroups(List<int> allcards, int fengRenPeiNum)
        {
            // Lists each five-key run of single cards, top keys 13 down to 9; at 9 the run is 13
            // then 9 down to 6. Runs that come out all one suit are skipped.
            List<EggCardTongHuaShunGroup> tongHuaGroups = new List<EggCardTongHuaShunGroup>();
            if (allcards == null || allcards.Count < 5)
            {
                return tongHuaGroups;
            }

            Dictionary<int, List<int>> cardsDict;
            Dictionary<int, int> cardStats;
            List<int> cardKeys;
            DDZSuperGuanEggCardHelperVersion2.GetCardsInfo(allcards, fengRenPeiNum, out cardsDict, out cardStats,
                out cardKeys);

            if (cardKeys.Count >= 3)
            {
                //从13开始向下遍历 根据递补的方式来.
                var fengrenPeiCount = GetFengRenPeiCount(allcards, fengRenPeiNum);
                var pureJiPaiList = GetPureJiPaiList(allcards, fengRenPeiNum);
                for (int i = 13; i >= 9; i--)
                {
                    //tempresult保存目前存在的癞子数量 方便后续的顺子判断还原.
                    var tempresult = fengrenPeiCount;
                    List<int> resultList = new List<int>();
                    //头序号为9时与13组合.
                    if (i == 9)
                    {
                        if (CanFindANeedSortCard(cardsDict, fengRenPeiNum, pureJiPaiList, 13,
                                resultList, ref tempresult))
                        {
                            for (int j = 0; j < 4; j++)
                            {
                                if (!CanFindANeedSortCard(cardsDict, fengRenPeiNum, pureJiPaiList, i - j, resultList,
                                        ref tempresult))
                                {
                                    break;
                                }
                            }
                        }
                    }
                    else
                    {
                        //纯5顺子 需要5个序列补充.
                        for (int j = 0; j < 5; j++)
                        {
                            // Keys i down to i - 4 take one card each, stopping at the first key
                            // that can be neither found nor filled.
                            if (!CanFindANeedSortCard(cardsDict, fengRenPeiNum, pureJiPaiList, i - j, resultList,
                                    ref tempresult))
                            {
                                break;
                            }
                        }
                    }

                    //不是同花的顺子才加入.
                    if (resultList.Count == 5 && IsSameColor(resultList, fengRenPeiNum) == false)
                    {
                        // IsSameColor lets fengRenPeiNum cards match any suit, so a run is skipped
                        // whenever its other cards share one suit.
                        tongHuaGroups.Add(new EggCardTongHuaShunGroup(resultList, i));
                    }
                }
            }

            return tongHuaGroups;
        }

        //同花顺.
        public static List<EggCardTongHuaShunGroup> GetTongHuaGroups(List<int> allcards, int fengRenPeiNum, int color)
        {
            //最小为同花顺则必须有5张牌存在.
            List<EggCardTongHuaShunGroup> tongHuaGroups = new List<EggCardTongHuaShunGroup>();
            // Lists same-suit runs in color, top keys 9 up to 13, ascending unlike the other
            // finders; at 9 the run is 13 then 9 down to 6. At least five cards and three keys are
            // needed.
            if (allcards == null || allcards.Count < 5)
            {
                return tongHuaGroups;
            }

            Dictionary<int, List<int>> cardsDict;
            Dictionary<int, int> cardStats;
            List<int> cardKeys;
            DDZSuperGuanEggCardHelperVersion2.GetCardsInfo(allcards, fengRenPeiNum, out cardsDict, out cardStats,
                out cardKeys);

            if (cardKeys.Count >= 3)
            {
                var fengrenPeiCount = GetFengRenPeiCount(allcards, fengRenPeiNum);
                var pureJiPaiList = GetPureJiPaiList(allcards, fengRenPeiNum);
                // Each top key starts with the full fengRenPeiNum count, so results may share
                // cards.
                for (int i = 9; i <= 13; i++)
                {
                    //tempresult保存目前存在的癞子数量 方便后续的顺子判断还原.
                    var tempresult = fengrenPeiCount;
                    List<int> resultList = new List<int>();
                    //头序号为9时与13组合.
                    if (i == 9)
                    {
                        if (CanFindANeedSortAndColorCard(cardsDict, fengRenPeiNum, pureJiPaiList,
                                13, color, resultList, ref tempresult))
                        {
                            for (int j = 0; j < 4; j++)
                            {
                                if (!CanFindANeedSortAndColorCard(cardsDict, fengRenPeiNum, pureJiPaiList, i - j, color,
                                        resultList, ref tempresult))
                                {
                                    break;
                                }
                            }
                        }
                    }
                    else
                    {
                        //纯5顺子 需要5个序列补充.
                        for (int j = 0; j < 5; j++)
                        {
                            if (!CanFindANeedSortAndColorCard(cardsDict, fengRenPeiNum, pureJiPaiList, i - j, color,
                                    resultList, ref tempresult))
                            {
                                break;
                            }
                        }
                    }

                    // Only full five-card runs become groups.
                    if (resultList.Count == 5)
                    {
                        tongHuaGroups.Add(new EggCardTongHuaShunGroup(resultList, i));
                    }
                }
            }

            return tongHuaGroups;
        }

        #endregion

        #region 出牌序列转换.

        //出牌时的牌面不可变序列 需要修正转换成出牌模型需要的可变的.
        private static int GetFixedLianduiTempCardsSortNumNotContinue(int fengRenPeiOriginalSortNum, int outValue,
            int cardKeys0Value)
        {
            //修正值.
            if (fengRenPeiOriginalSortNum == 13 && cardKeys0Value == 12)
            {
                // Adjusts outValue for a pair run from the wild's original number and the natural
                // key: 13 with 12 either way gives outValue - 2, original 6 with 13 keeps it,
                // original 7 with 13 gives outValue - 1. Otherwise outValue minus the natural key
                // decides: 0 gives outValue - 1, 1 keeps it, 2 keeps it unless outValue is the
                // original number; anything else gives 0.
                return outValue - 2;
            }
            else if (fengRenPeiOriginalSortNum == 12 && cardKeys0Value == 13)
            {
                return outValue - 2;
            }
            else if (fengRenPeiOriginalSortNum == 6 && cardKeys0Value == 13)
            {
                return outValue;
            }
            else if (fengRenPeiOriginalSortNum == 7 && cardKeys0Value == 13)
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

        //根据当前选中的集合情况对必要的癞子牌进行转换 返回需要发送的牌面组合.
        public static List<int> GetSendCardList(List<int> cards, int cardType, int fengRenPeiNum, int cardvalue)
        {
            // Builds the list sent for a play: natural cards are copied, and each fengRenPeiNum
            // card is swapped for GetFenRenPeiSendServerNum of the key it stands for, chosen by
            // cardType and the grouping. cardvalue is the play's keyvalue and heads the runs.
            List<int> finalCardList = new List<int>();
            if (cards == null || cards.Count == 0)
            {
                return finalCardList;
            }

            //癞子个数.
            var fengrenpeiCount = GetFengRenPeiCount(cards, fengRenPeiNum);
            // With no fengRenPeiNum card the caller's list itself is returned, not a copy.
            if (fengrenpeiCount == 0)
            {
                return cards;
            }

            var cardsCount = cards.Count;
            // Cards strictly between 53 and 67 are rewritten in the caller's list through
            // GetFixedServerNum, so the grouping below and the caller both see the new values;
            // fengRenPeiNum cards are left out here and added back converted.
            for (int i = 0; i < cardsCount; i++)
            {
                //联宙癞子牌的处理.
                if (cards[i] > 53 && cards[i] < 67)
                {
                    cards[i] = EggCardInfo.GetFixedServerNum(cards[i]);
                }

                if (cards[i] != fengRenPeiNum)
                {
                    finalCardList.Add(cards[i]);
                }
            }

            Dictionary<int, List<int>> cardsDict;
            Dictionary<int, int> cardsStat;
            List<int> cardsKeys;
            DDZSuperGuanEggCardHelperVersion2.GetCardsInfo(cards, fengRenPeiNum, out cardsDict, out cardsStat,
                out cardsKeys);
            // pureJipaiCount tells the lack finders whether pure wild cards stand at the original
            // key.
            var pureJipaiCount = GetPureJiPaiList(cards, fengRenPeiNum).Count;
            // Holds the result of GetFengRenPeiOriginalSortNum; it is the key passed when a wild
            // joins the key-14 group itself.
            var fengRenPeiOriginalServerNum = EggCardInfo.GetFengRenPeiOriginalSortNum(fengRenPeiNum);
            int jokerServerNum;

            //有一张癞子.
            if (fengrenpeiCount == 1)
            {
                // One fengRenPeiNum card: each case picks the key that card completes.
                switch (cardType)
                {
                    case 1:
                        // A single is sent as the converted wild alone, with key -1, and the
                        // naturals list is discarded.
                        jokerServerNum = EggCardInfo.GetFenRenPeiSendServerNum(fengRenPeiNum, -1);
                        List<int> directList = new List<int>();
                        directList.Add(jokerServerNum);
                        return directList;
                    case 2:
                    case 3:
                    case 13:
                        // Pair, triple or bomb: one key means all cards are in the key-14 group,
                        // so the wild takes the original number; two keys mean it copies the
                        // natural key cardsKeys[0].
                        if (cardsKeys.Count == 1)
                        {
                            jokerServerNum = EggCardInfo.GetFenRenPeiSendServerNum(fengRenPeiNum, fengRenPeiOriginalServerNum);
                            finalCardList.Add(jokerServerNum);
                        }
                        else if (cardsKeys.Count == 2)
                        {
                            jokerServerNum = EggCardInfo.GetFenRenPeiSendServerNum(fengRenPeiNum, cardsKeys[0]);
                            finalCardList.Add(jokerServerNum);
                        }

                        break;
                    case 5:
                        //注意三代二和四带二.
                        if (cardsKeys.Count == 2)
                        {
                            // Two keys: key 14 holding three keeps the wild at the original
                            // number, holding four sends it to the natural key, and a natural
                            // triple keeps it at the original number as the pair.
                            if (cardsStat[cardsKeys[1]] == 3)
                            {
                                jokerServerNum = EggCardInfo.GetFenRenPeiSendServerNum(fengRenPeiNum,
                                    fengRenPeiOriginalServerNum);
                                finalCardList.Add(jokerServerNum);
                            }
                            else if (cardsStat[cardsKeys[1]] == 4)
                            {
                                //四带二的情况.
                                jokerServerNum = EggCardInfo.GetFenRenPeiSendServerNum(fengRenPeiNum, cardsKeys[0]);
                                finalCardList.Add(jokerServerNum);
                            }
                            else if (cardsStat[cardsKeys[0]] == 3)
                            {
                                jokerServerNum = EggCardInfo.GetFenRenPeiSendServerNum(fengRenPeiNum,
                                    fengRenPeiOriginalServerNum);
                                finalCardList.Add(jokerServerNum);
                            }
                        }
                        else if (cardsKeys.Count == 3)
                        {
                            // Three keys: the wild completes whichever group is short. key1 at
                            // three means key0 needs its pair, key0 at three means key1 does,
                            // otherwise a natural pair becomes the triple, key1 checked before
                            // key0.
                            if (cardsStat[cardsKeys[1]] == 3)
                            {
                                jokerServerNum = EggCardInfo.GetFenRenPeiSendServerNum(fengRenPeiNum, cardsKeys[0]);
                                finalCardList.Add(jokerServerNum);
                            }
                            else if (cardsStat[cardsKeys[0]] == 3)
                            {
                                jokerServerNum = EggCardInfo.GetFenRenPeiSendServerNum(fengRenPeiNum, cardsKeys[1]);
                                finalCardList.Add(jokerServerNum);
                            }
                            else if (cardsStat[cardsKeys[1]] == 2)
                            {
                                jokerServerNum = EggCardInfo.GetFenRenPeiSendServerNum(fengRenPeiNum, cardsKeys[1]);
                                finalCardList.Add(jokerServerNum);
                            }
                            else if (cardsStat[cardsKeys[0]] == 2)
                            {
                                jokerServerNum = EggCardInfo.GetFenRenPeiSendServerNum(fengRenPeiNum, cardsKeys[0]);
                                finalCardList.Add(jokerServerNum);
                            }
                        }

                        break;
                    case 6:
                    case 15:
                        //缺少的只能是顺子中的一张.
                        if (cardsKeys.Count == 4 || cardsKeys.Count == 5)
                        {
                            // Straights: GetShunziLackSort gives the one missing key in the run
                            // headed by cardvalue; when it returns 0 no converted card is added.
                            var lackSortNum = GetShunziLackSort(cardsKeys, cardvalue, fengRenPeiNum,
                                pureJipaiCount);
                            if (lackSortNum > 0)
                            {
                                jokerServerNum = EggCardInfo.GetFenRenPeiSendServerNum(fengRenPeiNum, lackSortNum);
                                finalCardList.Add(jokerServerNum);
                            }
                        }

                        break;
                    case 7:
                        // Consecutive pairs: with three keys GetMubanLackSort may answer with the
                        // original number; with four keys it is told not to, so it points at a
                        // natural key.
                        if (cardsKeys.Count == 3)
                        {
                            var lackSortNum = GetMubanLackSort(cardsKeys, cardsStat, cardvalue, fengRenPeiNum,
                                pureJipaiCount);
                            if (lackSortNum > 0)
                            {
                                jokerServerNum = EggCardInfo.GetFenRenPeiSendServerNum(fengRenPeiNum, lackSortNum);
                                finalCardList.Add(jokerServerNum);
                            }
                        }
                        else if (cardsKeys.Count == 4)
                        {
                            var lackSortNum = GetMubanLackSort(cardsKeys, cardsStat, cardvalue, fengRenPeiNum,
                                pureJipaiCount, false);
                            if (lackSortNum > 0)
                            {
                                jokerServerNum = EggCardInfo.GetFenRenPeiSendServerNum(fengRenPeiNum, lackSortNum);
                                finalCardList.Add(jokerServerNum);
                            }
                        }

                        break;
                    case 8:
                        if (cardsKeys.Count == 2 || cardsKeys.Count == 3)
                        {
                            // Plane: GetGangbanLackSort names the key the single wild fills.
                            var lackSortNum = GetGangbanLackSort(cardsKeys, cardsStat, cardvalue, fengRenPeiNum,
                                pureJipaiCount);
                            if (lackSortNum > 0)
                            {
                                jokerServerNum = EggCardInfo.GetFenRenPeiSendServerNum(fengRenPeiNum, lackSortNum);
                                finalCardList.Add(jokerServerNum);
                            }
                        }

                        break;
                    default:
                        break;
                }

                return finalCardList;
            }
            else if (fengrenpeiCount == 2)
            {
                switch (cardType)
                {
                    // A pair of two wilds sends both at the original number.
                    case 2:
                        jokerServerNum = EggCardInfo.GetFenRenPeiSendServerNum(fengRenPeiNum, fengRenPeiOriginalServerNum);
                        finalCardList.Add(jokerServerNum);
                        finalCardList.Add(jokerServerNum);
                        break;
                    case 3:
                    case 13:
                        // Triple or bomb: both wilds take the original number with one key, or the
                        // natural key with two.
                        if (cardsKeys.Count == 1)
                        {
                            jokerServerNum = EggCardInfo.GetFenRenPeiSendServerNum(fengRenPeiNum, fengRenPeiOriginalServerNum);
                            finalCardList.Add(jokerServerNum);
                            finalCardList.Add(jokerServerNum);
                        }
                        else if (cardsKeys.Count == 2)
                        {
                            jokerServerNum = EggCardInfo.GetFenRenPeiSendServerNum(fengRenPeiNum, cardsKeys[0]);
                            finalCardList.Add(jokerServerNum);
                            finalCardList.Add(jokerServerNum);
                        }

                        break;
                    case 5:
                        if (cardsKeys.Count == 2)
                        {
                            // Four in key 14 over one natural: one wild stays at the original
                            // number and one pairs the natural. Three in key 14 over a natural
                            // pair: both stay at the original number.
                            if (cardsKeys[1] == 14 && cardsStat[cardsKeys[1]] == 4 &&
                                cardsStat[cardsKeys[0]] == 1)
                            {
                                //四带二的情况.
                                jokerServerNum = EggCardInfo.GetFenRenPeiSendServerNum(fengRenPeiNum,
                                    fengRenPeiOriginalServerNum);
                                finalCardList.Add(jokerServerNum);
                                jokerServerNum = EggCardInfo.GetFenRenPeiSendServerNum(fengRenPeiNum, cardsKeys[0]);
                                finalCardList.Add(jokerServerNum);
                            }
                            else if (cardsKeys[1] == 14 && cardsStat[cardsKeys[1]] == 3 &&
                                     cardsStat[cardsKeys[0]] == 2)
                            {
                                //3带二的情况.
                                jokerServerNum = EggCardInfo.GetFenRenPeiSendServerNum(fengRenPeiNum, fengRenPeiOriginalServerNum);
                                finalCardList.Add(jokerServerNum);
                                finalCardList.Add(jokerServerNum);
                            }
                        }
                        else if (cardsKeys.Count == 3)
                        {
                            // Three keys: a joker pair on top sends both wilds to key0; a single
                            // at key1 takes both; a pair at key1 takes one and key0 the other.
                            if ((cardsKeys[2] == 16 || cardsKeys[2] == 15) && cardsStat[cardsKeys[2]] == 2)
                            {
                                jokerServerNum = EggCardInfo.GetFenRenPeiSendServerNum(fengRenPeiNum, cardsKeys[0]);
                                finalCardList.Add(jokerServerNum);
                                finalCardList.Add(jokerServerNum);
                            }
                            else if (cardsStat[cardsKeys[1]] == 1)
                            {
                                jokerServerNum = EggCardInfo.GetFenRenPeiSendServerNum(fengRenPeiNum, cardsKeys[1]);
                                finalCardList.Add(jokerServerNum);
                                finalCardList.Add(jokerServerNum);
                            }
                            else if (cardsStat[cardsKeys[1]] == 2)
                            {
                                jokerServerNum = EggCardInfo.GetFenRenPeiSendServerNum(fengRenPeiNum, cardsKeys[1]);
                                finalCardList.Add(jokerServerNum);
                                jokerServerNum = EggCardInfo.GetFenRenPeiSendServerNum(fengRenPeiNum, cardsKeys[0]);
                                finalCardList.Add(jokerServerNum);
                            }
                        }

                        break;
                    case 6:
                    case 15:
                        if (cardsKeys.Count == 3 || cardsKeys.Count == 4)
                        {
                            // Straights: Get2ShunziLackSort returns the missing keys, one per
                            // wild, in the order found, and each is converted in turn; it has to
                            // return at least two keys here.
                            var secondLackSortNums0 = Get2ShunziLackSort(cardsKeys, cardvalue, fengRenPeiNum,
                                pureJipaiCount, 2);
                            jokerServerNum = EggCardInfo.GetFenRenPeiSendServerNum(fengRenPeiNum, secondLackSortNums0[0]);
                            finalCardList.Add(jokerServerNum);
                            jokerServerNum = EggCardInfo.GetFenRenPeiSendServerNum(fengRenPeiNum, secondLackSortNums0[1]);
                            finalCardList.Add(jokerServerNum);
                        }

                        break;
                    case 7:
                        if (cardsKeys.Count == 3 || cardsKeys.Count == 2 || cardsKeys.Count == 4)
                        {
                            // Consecutive pairs use Get2MubanLackSort the same way, and the plane
                            // case below uses Get2GangbanLackSort.
                            var secondLackSortNums0 = Get2MubanLackSort(cardsKeys, cardsStat, cardvalue, fengRenPeiNum,
                                2);
                            jokerServerNum = EggCardInfo.GetFenRenPeiSendServerNum(fengRenPeiNum,
                                secondLackSortNums0[0]);
                            finalCardList.Add(jokerServerNum);
                            jokerServerNum = EggCardInfo.GetFenRenPeiSendServerNum(fengRenPeiNum, secondLackSortNums0[1]);
                            finalCardList.Add(jokerServerNum);
                        }

                        break;
                    case 8:
                        if (cardsKeys.Count == 2 || cardsKeys.Count == 3)
                        {
                            var secondLackSortNums0 = Get2GangbanLackSort(cardsKeys, cardsStat, cardvalue,
                                fengRenPeiNum, 2);
                            jokerServerNum = EggCardInfo.GetFenRenPeiSendServerNum(fengRenPeiNum,
                                secondLackSortNums0[0]);
                            finalCardList.Add(jokerServerNum);
                            jokerServerNum = EggCardInfo.GetFenRenPeiSendServerNum(fengRenPeiNum, secondLackSortNums0[1]);
                            finalCardList.Add(jokerServerNum);
                        }

                        break;
                    default:
                        break;
                }

                return finalCardList;
            }
            else if (fengrenpeiCount == 3)
            {
                switch (cardType)
                {
                    case 3:
                    case 13:
                        // Triple or bomb with three wilds: all three take the original number with
                        // one key, or the natural key with two.
                        if (cardsKeys.Count == 1)
                        {
                            jokerServerNum =
                                EggCardInfo.GetFenRenPeiSendServerNum(fengRenPeiNum, fengRenPeiOriginalServerNum);
                            finalCardList.Add(jokerServerNum);
                            finalCardList.Add(jokerServerNum);
                            finalCardList.Add(jokerServerNum);
                        }

                        if (cardsKeys.Count == 2)
                        {
                            jokerServerNum = EggCardInfo.GetFenRenPeiSendServerNum(fengRenPeiNum, cardsKeys[0]);
                            finalCardList.Add(jokerServerNum);
                            finalCardList.Add(jokerServerNum);
                            finalCardList.Add(jokerServerNum);
                        }

                        break;
                    case 5:
                        if (cardsKeys.Count == 2)
                        {
                            // Four under key 14 over one natural: the three wilds take the
                            // original number, the natural key and cardsKeys[1], the wild key
                            // itself.
                            if (cardsKeys[1] == 14 && cardsStat[cardsKeys[1]] == 4 &&
                                cardsStat[cardsKeys[0]] == 1)
                            {
                                //四带二的情况.
                                jokerServerNum = EggCardInfo.GetFenRenPeiSendServerNum(fengRenPeiNum,
                                    fengRenPeiOriginalServerNum);
                                finalCardList.Add(jokerServerNum);
                                jokerServerNum = EggCardInfo.GetFenRenPeiSendServerNum(fengRenPeiNum, cardsKeys[0]);
                                finalCardList.Add(jokerServerNum);
                                jokerServerNum = EggCardInfo.GetFenRenPeiSendServerNum(fengRenPeiNum, cardsKeys[1]);
                                finalCardList.Add(jokerServerNum);
                            }
                        }
                        else if (cardsKeys.Count == 3)
                        {
                            // A joker pair on top sends all three wilds to key0; a single at key1
                            // takes all three.
                            if ((cardsKeys[2] == 16 || cardsKeys[2] == 15) && cardsStat[cardsKeys[2]] == 2)
                            {
                                jokerServerNum = EggCardInfo.GetFenRenPeiSendServerNum(fengRenPeiNum, cardsKeys[0]);
                                finalCardList.Add(jokerServerNum);
                                finalCardList.Add(jokerServerNum);
                                finalCardList.Add(jokerServerNum);
                            }
                            else if (cardsStat[cardsKeys[1]] == 1)
                            {
                                jokerServerNum = EggCardInfo.GetFenRenPeiSendServerNum(fengRenPeiNum, cardsKeys[1]);
                                finalCardList.Add(jokerServerNum);
                                finalCardList.Add(jokerServerNum);
                                finalCardList.Add(jokerServerNum);
                            }
                        }

                        break;
                    case 6:
                    case 15:
                        if (cardsKeys.Count == 3 || cardsKeys.Count == 2)
                        {
                            // Straights with three wilds need three missing keys from
                            // Get2ShunziLackSort.
                            var secondLackSortNums0 = Get2ShunziLackSort(cardsKeys, cardvalue, fengRenPeiNum,
                                pureJipaiCount, 3);
                            jokerServerNum = EggCardInfo.GetFenRenPeiSendServerNum(fengRenPeiNum, secondLackSortNums0[0]);
                            finalCardList.Add(jokerServerNum);
                            jokerServerNum = EggCardInfo.GetFenRenPeiSendServerNum(fengRenPeiNum, secondLackSortNums0[1]);
                            finalCardList.Add(jokerServerNum);
                            jokerServerNum = EggCardInfo.GetFenRenPeiSendServerNum(fengRenPeiNum, secondLackSortNums0[2]);
                            finalCardList.Add(jokerServerNum);
                        }

                        break;
                    case 7:
                        if (cardsKeys.Count == 3 || cardsKeys.Count == 2 || cardsKeys.Count == 4)
                        {
                            var secondLackSortNums0 = Get2MubanLackSort(cardsKeys, cardsStat, cardvalue, fengRenPeiNum,
                                3);
                            jokerServerNum = EggCardInfo.GetFenRenPeiSendServerNum(fengRenPeiNum,
                                secondLackSortNums0[0]);
                            finalCardList.Add(jokerServerNum);
                            jokerServerNum = EggCardInfo.GetFenRenPeiSendServerNum(fengRenPeiNum, secondLackSortNums0[1]);
                            finalCardList.Add(jokerServerNum);
                            jokerServerNum = EggCardInfo.GetFenRenPeiSendServerNum(fengRenPeiNum, secondLackSortNums0[2]);
                            finalCardList.Add(jokerServerNum);
                        }

                        break;
                    case 8:
                        if (cardsKeys.Count == 2 || cardsKeys.Count == 3)
                        {
                            var secondLackSortNums0 = Get2GangbanLackSort(cardsKeys, cardsStat, cardvalue,
                                fengRenPeiNum, 3);
                            jokerServerNum = EggCardInfo.GetFenRenPeiSendServerNum(fengRenPeiNum,
                                secondLackSortNums0[0]);
                            finalCardList.Add(jokerServerNum);
                            jokerServerNum = EggCardInfo.GetFenRenPeiSendServerNum(fengRenPeiNum, secondLackSortNums0[1]);
                            finalCardList.Add(jokerServerNum);
                            jokerServerNum = EggCardInfo.GetFenRenPeiSendServerNum(fengRenPeiNum, secondLackSortNums0[2]);
                            finalCardList.Add(jokerServerNum);
                        }

                        break;
                    default:
                        break;
                }

                return finalCardList;
            }
            else if (fengrenpeiCount == 4)
            {
                switch (cardType)
                {
                    case 13:
                        // Bomb with four wilds: all four take the original number with one key, or
                        // the natural key with two.
                        if (cardsKeys.Count == 1)
                        {
                            jokerServerNum =
                                EggCardInfo.GetFenRenPeiSendServerNum(fengRenPeiNum, fengRenPeiOriginalServerNum);
                            finalCardList.Add(jokerServerNum);
                            finalCardList.Add(jokerServerNum);
                            finalCardList.Add(jokerServerNum);
                            finalCardList.Add(jokerServerNum);
                        }

                        if (cardsKeys.Count == 2)
                        {
                            jokerServerNum = EggCardInfo.GetFenRenPeiSendServerNum(fengRenPeiNum, cardsKeys[0]);
                            finalCardList.Add(jokerServerNum);
                            finalCardList.Add(jokerServerNum);
                            finalCardList.Add(jokerServerNum);
                            finalCardList.Add(jokerServerNum);
                        }

                        break;
                    case 6:
                    case 15:
                    {
                        // Straights with four wilds run for any key count; Get2ShunziLackSort has
                        // to return four keys.
                        var secondLackSortNums0 = Get2ShunziLackSort(cardsKeys, cardvalue, fengRenPeiNum,
                            pureJipaiCount, 4);
                        jokerServerNum = EggCardInfo.GetFenRenPeiSendServerNum(fengRenPeiNum, secondLackSortNums0[0]);
                        finalCardList.Add(jokerServerNum);
                        jokerServerNum = EggCardInfo.GetFenRenPeiSendServerNum(fengRenPeiNum, secondLackSortNums0[1]);
                        finalCardList.Add(jokerServerNum);
                        jokerServerNum = EggCardInfo.GetFenRenPeiSendServerNum(fengRenPeiNum, secondLackSortNums0[2]);
                        finalCardList.Add(jokerServerNum);
                        jokerServerNum = EggCardInfo.GetFenRenPeiSendServerNum(fengRenPeiNum, secondLackSortNums0[3]);
                        finalCardList.Add(jokerServerNum);
                        break;
                    }
                    case 7:
                        if (cardsKeys.Count == 3)
                        {
                            // Pairs and planes with four wilds are converted only when there are
                            // three keys.
                            var secondLackSortNums0 = Get2MubanLackSort(cardsKeys, cardsStat, cardvalue, fengRenPeiNum,
                                4);
                            jokerServerNum = EggCardInfo.GetFenRenPeiSendServerNum(fengRenPeiNum,
                                secondLackSortNums0[0]);
                            finalCardList.Add(jokerServerNum);
                            jokerServerNum = EggCardInfo.GetFenRenPeiSendServerNum(fengRenPeiNum, secondLackSortNums0[1]);
                            finalCardList.Add(jokerServerNum);
                            jokerServerNum = EggCardInfo.GetFenRenPeiSendServerNum(fengRenPeiNum, secondLackSortNums0[2]);
                            finalCardList.Add(jokerServerNum);
                            jokerServerNum = EggCardInfo.GetFenRenPeiSendServerNum(fengRenPeiNum, secondLackSortNums0[3]);
                            finalCardList.Add(jokerServerNum);
                        }

                        break;
                    case 8:
                        if (cardsKeys.Count == 3)
                        {
                            var secondLackSortNums0 = Get2GangbanLackSort(cardsKeys, cardsStat, cardvalue,
                                fengRenPeiNum, 4);
                            jokerServerNum = EggCardInfo.GetFenRenPeiSendServerNum(fengRenPeiNum,
                                secondLackSortNums0[0]);
                            finalCardList.Add(jokerServerNum);
                            jokerServerNum = EggCardInfo.GetFenRenPeiSendServerNum(fengRenPeiNum, secondLackSortNums0[1]);
                            finalCardList.Add(jokerServerNum);
                            jokerServerNum = EggCardInfo.GetFenRenPeiSendServerNum(fengRenPeiNum, secondLackSortNums0[2]);
                            finalCardList.Add(jokerServerNum);
                            jokerServerNum = EggCardInfo.GetFenRenPeiSendServerNum(fengRenPeiNum, secondLackSortNums0[3]);
                            finalCardList.Add(jokerServerNum);
                        }

                        break;
                    default:
                        break;
                }
            }

            // More than four wilds, or a type not handled for the count, returns just the natural
            // cards.
            return finalCardList;
        }

        //获取差刚板的癞子转换值.
        private static List<int> Get2GangbanLackSort(List<int> cardkeys, Dictionary<int, int> cardsStatDict,
            int cardvalue, int fengRenPeiNum, int fengrenPeiCount)
        {
            //编辑字典序列表.
            Dictionary<int, int> cardsStatServerDict = new Dictionary<int, int>();
            // Returns the keys fengrenPeiCount wilds fill in a two-triple run headed by cardvalue,
            // one entry per wild. The counts are rebuilt with key 14 moved to the original sort
            // number, so pure wild cards count under that key.
            var fengRenPeiOriginalSortNum = EggCardInfo.GetFengRenPeiOriginalSortNum(fengRenPeiNum);
            var count = cardkeys.Count;
            for (int i = 0; i < count; i++)
            {
                if (cardkeys[i] == 14)
                {
                    cardsStatServerDict.Add(fengRenPeiOriginalSortNum, cardsStatDict[14]);
                }
                else
                {
                    cardsStatServerDict.Add(cardkeys[i], cardsStatDict[cardkeys[i]]);
                }
            }

            var tempFengrenPeiCount = fengrenPeiCount;
            List<int> lackArray = new List<int>();
            //先补充头序号.
            if (cardsStatServerDict[cardvalue] == 1)
            {
                lackArray.Add(cardvalue);
                lackArray.Add(cardvalue);
                tempFengrenPeiCount = tempFengrenPeiCount - 2;
            }
            else if (cardsStatServerDict[cardvalue] == 2)
            {
                lackArray.Add(cardvalue);
                tempFengrenPeiCount--;
            }
            else if (cardsStatServerDict[cardvalue] == 3 && cardvalue == fengRenPeiOriginalSortNum)
            {
                //头序号为癞子原始序号时癞子全部补充头序号.
                while (tempFengrenPeiCount > 0)
                {
                    lackArray.Add(cardvalue);
                    tempFengrenPeiCount--;
                }
            }

            // Remaining wilds go to 13 when the head is 6, where one card takes two and two take
            // one; for other heads the key below takes two at one card, one at two or three, and
            // two at four.
            while (tempFengrenPeiCount > 0)
            {
                if (cardvalue == 6) //6的情况下需要进行13的点数判断.
                {
                    if (cardsStatServerDict[13] == 1)
                    {
                        lackArray.Add(13);
                        lackArray.Add(13);
                        tempFengrenPeiCount = tempFengrenPeiCount - 2;
                    }
                    else if (cardsStatServerDict[13] == 2)
                    {
                        lackArray.Add(13);
                        tempFengrenPeiCount--;
                    }
                }
                else
                {
                    if (cardsStatServerDict[cardvalue - 1] == 1)
                    {
                        lackArray.Add(cardvalue - 1);
                        lackArray.Add(cardvalue - 1);
                        tempFengrenPeiCount = tempFengrenPeiCount - 2;
                    }
                    else
                    {
                        if (cardsStatServerDict[cardvalue - 1] == 2)
                        {
                            lackArray.Add(cardvalue - 1);
                            tempFengrenPeiCount--;
                        }

                        if (cardsStatServerDict[cardvalue - 1] == 3)
                        {
                            lackArray.Add(cardvalue - 1);
                            tempFengrenPeiCount--;
                        }

                        if (cardsStatServerDict[cardvalue - 1] == 4)
                        {
                            lackArray.Add(cardvalue - 1);
                            lackArray.Add(cardvalue - 1);
                            tempFengrenPeiCount = tempFengrenPeiCount - 2;
                        }
                    }
                }
            }

            return lackArray;
        }

        //获取差木板中缺的补充值.
        private static List<int> Get2MubanLackSort(List<int> cardkeys, Dictionary<int, int> cardsStatDict, int cardvalue, int fengRenPeiNum,
            int fengrenpeiCount)
        {
            //编辑服务器序列表.
            Dictionary<int, int> cardsStatServerDict = new Dictionary<int, int>();
            // Returns the keys fengrenpeiCount wilds fill in a three-pair run headed by cardvalue,
            // rebuilding the counts the same way as Get2GangbanLackSort.
            var fengRenPeiOriginalSortNum = EggCardInfo.GetFengRenPeiOriginalSortNum(fengRenPeiNum);
            var count = cardkeys.Count;
            for (int i = 0; i < count; i++)
            {
                if (cardkeys[i] == 14)
                {
                    cardsStatServerDict.Add(fengRenPeiOriginalSortNum, cardsStatDict[14]);
                }
                else
                {
                    cardsStatServerDict.Add(cardkeys[i], cardsStatDict[cardkeys[i]]);
                }
            }

            var tempFengrenPeiCount = fengrenpeiCount;
            List<int> lackArray = new List<int>();
            //先补充头序号.
            if (!cardsStatServerDict.ContainsKey(cardvalue))
            {
                // A missing head takes two wilds; a head with one card takes one.
                lackArray.Add(cardvalue);
                lackArray.Add(cardvalue);
                tempFengrenPeiCount = tempFengrenPeiCount - 2;
            }
            else if (cardsStatServerDict[cardvalue] == 1)
            {
                lackArray.Add(cardvalue);
                tempFengrenPeiCount--;
            }

            while (tempFengrenPeiCount > 0)
            {
                // Head 7 wraps to 13 and 6: 13 is filled first, then 6; if 6, 7 and 13 are already
                // pairs, the next two entries are fengRenPeiNum % 13, or 13 when that remainder is
                // 0.
                if (cardvalue == 7) //7的情况下需要进行13的点数判断.
                {
                    if (!cardsStatServerDict.ContainsKey(13))
                    {
                        lackArray.Add(13);
                        lackArray.Add(13);
                        tempFengrenPeiCount = tempFengrenPeiCount - 2;
                    }
                    else if (cardsStatServerDict[13] == 1)
                    {
                        lackArray.Add(13);
                        tempFengrenPeiCount--;
                    }
                    else if (!cardsStatServerDict.ContainsKey(6)) //用6凑.
                    {
                        lackArray.Add(6);
                        lackArray.Add(6);
                        tempFengrenPeiCount = tempFengrenPeiCount - 2;
                    }
                    else
                    {
                        if (cardsStatServerDict[6] == 1) //用6凑.
                        {
                            lackArray.Add(6);
                            tempFengrenPeiCount--;
                        }

                        if (cardsStatServerDict[6] == 2 &&
                            cardsStatServerDict[7] == 2 &&
                            cardsStatServerDict[13] == 2)
                        {
                            if (fengRenPeiNum % 13 == 0)
                            {
                                lackArray.Add(13);
                                lackArray.Add(13);
                            }
                            else
                            {
                                lackArray.Add(fengRenPeiNum % 13);
                                lackArray.Add(fengRenPeiNum % 13);
                            }

                            tempFengrenPeiCount = tempFengrenPeiCount - 2;
                        }
                    }
                }
                else
                {
                    // Other heads: the two keys below are scanned upward, and each pass fills the
                    // first one that is missing (two wilds), single (one, raising its count) or at
                    // three (one, lowering its count). E.g. head 10 already paired with 8 missing
                    // and two wilds gives [8, 8].
                    for (int i = cardvalue - 2; i < cardvalue; i++)
                    {
                        if (!cardsStatServerDict.ContainsKey(i))
                        {
                            lackArray.Add(i);
                            lackArray.Add(i);
                            tempFengrenPeiCount = tempFengrenPeiCount - 2;
                            break;
                        }
                        else if (cardsStatServerDict[i] == 1)
                        {
                            cardsStatServerDict[i] = cardsStatServerDict[i] + 1;
                            lackArray.Add(i);
                            tempFengrenPeiCount--;
                            break;

                        }
                        else if (cardsStatServerDict[i] == 3)
                        {
                            cardsStatServerDict[i] = cardsStatServerDict[i] - 1;
                            lackArray.Add(i);
                            tempFengrenPeiCount--;
                            break;
                        }
                    }
                }
            }

            return lackArray;
        }

        //获取差顺子中缺的各张牌的补充值.
        private static List<int> Get2ShunziLackSort(List<int> cardkeys, int cardvalue, int fengRenPeiNum,
            int pureJiPaiCount, int fengrenPeiCount)
        {
            //14转为癞子对应的原始序号.
            //通过传入的cardkeys生成一个列表表示当前正在使用的牌面情况用于去重处理.
            List<int> cardsStatServerList = new List<int>();
            // Returns the keys fengrenPeiCount wilds fill in a five-key straight headed by
            // cardvalue, one per wild, marking each key used as it is added.
            var fengrenPeiOriginalSortNum = EggCardInfo.GetFengRenPeiOriginalSortNum(fengRenPeiNum);
            var count = cardkeys.Count;
            // Naturals are kept; key 14 becomes the original number once when there is exactly one
            // pure wild card and is dropped when there is none. With two or more pure cards no key
            // is kept at all.
            for (int i = 0; i < count; i++)
            {
                if (pureJiPaiCount == 1 && cardkeys[i] == 14 &&
                    cardsStatServerList.IndexOf(fengrenPeiOriginalSortNum) == -1)
                {
                    cardsStatServerList.Add(fengrenPeiOriginalSortNum); //对纯赖子的处理.
                }
                else if (pureJiPaiCount == 1 && cardkeys[i] != 14)
                {
                    cardsStatServerList.Add(cardkeys[i]);
                }
                else if (pureJiPaiCount == 0 && cardkeys[i] != 14)
                {
                    cardsStatServerList.Add(cardkeys[i]);
                }
            }

            cardsStatServerList.Sort();
            var tempFengrenPeiCount = fengrenPeiCount;
            List<int> lackArray = new List<int>();
            // A missing head takes the first wild.
            if (cardsStatServerList.IndexOf(cardvalue) == -1) //先补充头序号.
            {
                cardsStatServerList.Add(cardvalue);
                lackArray.Add(cardvalue);
                tempFengrenPeiCount--;
            }

            while (tempFengrenPeiCount > 0)
            {
                // Head 9 wraps: 13 first, then the lowest missing of 6 to 8. Other heads take the
                // lowest missing of the four keys below, e.g. head 11 with 7, 10 and 11 present
                // gives [8, 9].
                if (cardvalue == 9) //9的情况下先用13补充 再判断6到8.
                {
                    if (cardsStatServerList.IndexOf(13) == -1)
                    {
                        cardsStatServerList.Add(13);
                        lackArray.Add(13);
                        tempFengrenPeiCount--;
                    }
                    else
                    {
                        for (int i = 6; i < 9; i++)
                        {
                            if (cardsStatServerList.IndexOf(i) == -1)
                            {
                                cardsStatServerList.Add(i);
                                lackArray.Add(i);
                                tempFengrenPeiCount--;
                                break;
                            }
                        }
                    }
                }
                else
                {
                    for (int i = cardvalue - 4; i < cardvalue; i++)
                    {
                        if (cardsStatServerList.IndexOf(i) == -1)
                        {
                            cardsStatServerList.Add(i);
                            lackArray.Add(i);
                            tempFengrenPeiCount--;
                            break;
                        }
                    }
                }
            }

            return lackArray;
        }

        //差刚板的缺的牌值.
        private static int GetGangbanLackSort(List<int> cardkeys, Dictionary<int, int> cardsStatDict, int cardvalue,
            int fengRenPeiNum, int pureJiPaiCount)
        {
            //通过传入的cardkeys生成一个列表表示当前正在使用的牌面情况用于去重处理.
            List<int> cardsStatServerList = new List<int>();
            // Returns the one key a single wild fills in a two-triple run headed by cardvalue, or
            // 0.
            var fengrenPeiOriginalSortNum = EggCardInfo.GetFengRenPeiOriginalSortNum(fengRenPeiNum);
            // Key 14 is mapped to the original number and duplicates are skipped.
            for (int i = 0, count = cardkeys.Count; i < count; i++)
            {
                if (cardkeys[i] == 14 && cardsStatServerList.IndexOf(fengrenPeiOriginalSortNum) == -1)
                {
                    cardsStatServerList.Add(fengrenPeiOriginalSortNum); //对纯赖子的处理.
                }
                else if (cardsStatServerList.IndexOf(cardkeys[i]) == -1 && cardkeys[i] != 14)
                {
                    cardsStatServerList.Add(cardkeys[i]);
                }
            }

            cardsStatServerList.Sort();
            // Missing keys come first: the head, then 13 when the head is 6, else the key below
            // the head.
            if (cardsStatServerList.IndexOf(cardvalue) == -1)
            {
                //缺头序号.
                return cardvalue;
            }

            if (cardvalue == 6) //6的情况下需要进行13的点数判断.
            {
                if (cardsStatServerList.IndexOf(13) == -1)
                {
                    return 13;
                }
            }
            else if (cardsStatServerList.IndexOf(cardvalue - 1) == -1)
            {
                return cardvalue - 1;
            }

            //数量为2的序号需要补充.
            foreach (var temp in cardsStatDict)
            {
                // All keys present: the wild turns the first pair met while enumerating
                // cardsStatDict into a triple; a pair under key 14 answers with the original
                // number.
                if (temp.Value == 2)
                {
                    if (temp.Key == 14)
                    {
                        return fengrenPeiOriginalSortNum;
                    }

                    return temp.Key;
                }
            }

            // Two pure wild cards form the pair at the original number for the wild to join.
            if (pureJiPaiCount == 2)
            {
                return fengrenPeiOriginalSortNum;
            }

            return 0;
        }

        //差木板的缺的牌值.
        private static int GetMubanLackSort(List<int> cardkeys, Dictionary<int, int> cardsStatDict, int cardvalue,
            int fengRenPeiNum, int pureJiPaiCount, bool returnValueCanJipai = true)
        {
            //通过传入的cardkeys生成一个列表表示当前正在使用的牌面情况用于去重处理.
            List<int> cardsStatServerList = new List<int>();
            // Returns the one key a single wild fills in a three-pair run headed by cardvalue, or
            // 0; with returnValueCanJipai false it never answers with the original number.
            var fengRenPeiOriginalSortNum = EggCardInfo.GetFengRenPeiOriginalSortNum(fengRenPeiNum);
            for (int i = 0, count = cardkeys.Count; i < count; i++)
            {
                if (cardkeys[i] == 14 && cardsStatServerList.IndexOf(fengRenPeiOriginalSortNum) == -1)
                {
                    cardsStatServerList.Add(fengRenPeiOriginalSortNum); //对纯赖子的处理.
                }
                else if (cardsStatServerList.IndexOf(cardkeys[i]) == -1 && cardkeys[i] != 14)
                {
                    cardsStatServerList.Add(cardkeys[i]);
                }
            }

            cardsStatServerList.Sort();
            if (cardsStatServerList.IndexOf(cardvalue) == -1)
            {
                //缺头序号.
                return cardvalue;
            }

            // Head 7 wraps: 13 is checked, then 6; other heads check the two keys below, lowest
            // first.
            if (cardvalue == 7) //7的情况下需要进行13的点数判断.
            {
                if (cardsStatServerList.IndexOf(13) == -1)
                {
                    return 13;
                }
                else
                {
                    //还是没有的话那么就只能是6用于补齐.
                    if (cardsStatServerList.IndexOf(6) == -1)
                    {
                        return 6;
                    }
                }
            }
            else
            {
                for (int i = cardvalue - 2; i < cardvalue; i++)
                {
                    if (cardsStatServerList.IndexOf(i) == -1)
                    {
                        return i;
                    }
                }
            }

            //数量为1的序号需要补充.
            foreach (var temp in cardsStatDict)
            {
                // All keys present: the first single met becomes a pair; a single under key 14 is
                // skipped when the original number is not allowed.
                if (temp.Value == 1)
                {
                    if (temp.Key == 14)
                    {
                        if (!returnValueCanJipai)
                        {
                            continue;
                        }

                        return fengRenPeiOriginalSortNum;
                    }

                    return temp.Key;
                }
            }

            // A lone pure wild card is paired at the original number when that is allowed.
            if (pureJiPaiCount == 1 & returnValueCanJipai)
            {
                return fengRenPeiOriginalSortNum;
            }

            return 0;
        }

        //差顺子的缺的牌值.
        private static int GetShunziLackSort(List<int> cardkeys, int cardvalue, int fengRenPeiNum,
            int pureJiPaiCount)
        {
            //14转为癞子对应的原始序号.
            //通过传入的cardkeys生成一个列表表示当前正在使用的牌面情况用于去重处理.
            List<int> cardsStatServerList = new List<int>();
            // Returns the one key a single wild fills in a five-key straight headed by cardvalue,
            // or 0, building its key list by the same rules as Get2ShunziLackSort.
            var fengrenpeiOriginalSortNum = EggCardInfo.GetFengRenPeiOriginalSortNum(fengRenPeiNum);
            for (int i = 0, count = cardkeys.Count; i < count; i++)
            {
                if (pureJiPaiCount == 1 && cardkeys[i] == 14 &&
                    cardsStatServerList.IndexOf(fengrenpeiOriginalSortNum) == -1)
                {
                    cardsStatServerList.Add(fengrenpeiOriginalSortNum); //对纯赖子的处理.
                }
                else if (pureJiPaiCount == 1 && cardkeys[i] != 14)
                {
                    cardsStatServerList.Add(cardkeys[i]);
                }
                else if (pureJiPaiCount == 0 && cardkeys[i] != 14)
                {
                    cardsStatServerList.Add(cardkeys[i]);
                }
            }

            cardsStatServerList.Sort();
            if (cardsStatServerList.IndexOf(cardvalue) == -1)
            {
                //缺头序号.
                return cardvalue;
            }

            // Head 9: 13 first, then 6 to 8; other heads the four keys below, lowest first, e.g.
            // head 12 with 8, 9 and 11 present and 10 absent gives 10.
            if (cardvalue == 9) //9的情况下先用13补充 再判断6到8.
            {
                if (cardsStatServerList.IndexOf(13) == -1)
                {
                    return 13;
                }
                else
                {
                    for (var i = 6; i < 9; i++)
                    {
                        if (cardsStatServerList.IndexOf(i) == -1)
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
                    if (cardsStatServerList.IndexOf(i) == -1)
                    {
                        return i;
                    }
                }
            }

            return 0;
        }

        #endregion

        #region 构成炸弹组合以及将牌值转换成其他值进行操作.

        //将服务器传送过来的牌值拿过来直接转换成可使用的.
        public static void ConvertServerCardNumToLocal(List<int> cards)
        {
            // Rewrites in place each card strictly between 53 and 67 through
            // EggCardInfo.GetFixedServerNum, the same step GetSendCardList applies; null or empty
            // input is left alone.
            if (cards == null || cards.Count == 0)
            {
                return;
            }

            //联宙癞子牌的处理.
            for (int i = 0, count = cards.Count; i < count; i++)
            {
                if (cards[i] > 53 && cards[i] < 67)
                {
                    cards[i] = EggCardInfo.GetFixedServerNum(cards[i]);
                }
            }
        }

        //整理牌面顺序.
        public static List<int> OutCardsAgainSort(List<int> outsortcards, int outCardType)
        {
            // Reorders a played set for display by type, grouping it with GetOutCardsInfo, which
            // takes no fengRenPeiNum. Types other than 5, 6, 7, 8 and 15 return the input list
            // itself; a handled type whose key count does not match returns an empty list.
            List<int> finalExportList = new List<int>();

            //根据牌型调整出牌的展示顺序.
            Dictionary<int, List<int>> cardsDict;
            Dictionary<int, int> cardsStat;
            List<int> cardkeys;
            switch (outCardType)
            {
                case 5:
                    DDZSuperGuanEggCardHelperVersion2.GetOutCardsInfo(outsortcards, out cardsDict, out cardsStat,
                        out cardkeys);
                    if (cardkeys.Count == 2)
                    {
                        // Three-with-pair: the three-card group goes first whichever key it has.
                        if (cardsStat[cardkeys[0]] == 3 && cardsStat[cardkeys[1]] == 2)
                        {
                            //三张在前.
                            finalExportList.AddRange(cardsDict[cardkeys[0]]);
                            finalExportList.AddRange(cardsDict[cardkeys[1]]);
                        }
                        else if (cardsStat[cardkeys[0]] == 2 && cardsStat[cardkeys[1]] == 3)
                        {
                            //三张在前.
                            finalExportList.AddRange(cardsDict[cardkeys[1]]);
                            finalExportList.AddRange(cardsDict[cardkeys[0]]);
                        }
                    }

                    break;
                case 6:
                case 15:
                    DDZSuperGuanEggCardHelperVersion2.GetOutCardsInfo(outsortcards, out cardsDict, out cardsStat,
                        out cardkeys);
                    // Five-key straight, listed from the top key down; with 13 directly above 9
                    // the 13 goes last, giving 9, 8, 7, 6, 13.
                    if (cardkeys.Count == 5)
                    {
                        //最大序号为13且次大序号为9时 13排在最后.
                        if (cardkeys[4] == 13 && cardkeys[3] == 9)
                        {
                            for (int i = 3; i > -1; i--)
                            {
                                finalExportList.AddRange(cardsDict[cardkeys[i]]);
                            }

                            finalExportList.AddRange(cardsDict[cardkeys[4]]);
                        }
                        else
                        {
                            for (int i = 4; i > -1; i--)
                            {
                                finalExportList.AddRange(cardsDict[cardkeys[i]]);
                            }
                        }
                    }

                    break;
                case 7:
                    DDZSuperGuanEggCardHelperVersion2.GetOutCardsInfo(outsortcards, out cardsDict, out cardsStat,
                        out cardkeys);
                    if (cardkeys.Count == 3)
                    {
                        // Three pairs, listed top down; with 13 directly above 7 the 13 goes last,
                        // giving 7, 6, 13.
                        if (cardkeys[2] == 13 && cardkeys[1] == 7)
                        {
                            for (int i = 1; i > -1; i--) //添加7-6.
                            {
                                finalExportList.AddRange(cardsDict[cardkeys[i]]);
                            }

                            finalExportList.AddRange(cardsDict[cardkeys[2]]);
                        }
                        else
                        {
                            for (int i = 2; i > -1; i--)
                            {
                                finalExportList.AddRange(cardsDict[cardkeys[i]]);
                            }
                        }
                    }

                    break;
                case 8:
                    DDZSuperGuanEggCardHelperVersion2.GetOutCardsInfo(outsortcards, out cardsDict, out cardsStat,
                        out cardkeys);
                    if (cardkeys.Count == 2)
                    {
                        // Plane: 6 with 13 lists 6 first; other pairs list the higher key first.
                        if (cardkeys[1] == 13 && cardkeys[0] == 6)
                        {
                            finalExportList.AddRange(cardsDict[cardkeys[0]]);
                            finalExportList.AddRange(cardsDict[cardkeys[1]]);
                        }
                        else
                        {
                            for (int i = 1; i > -1; i--)
                            {
                                finalExportList.AddRange(cardsDict[cardkeys[i]]);
                            }
                        }
                    }

                    break;
                default:
                    // Other types pass through as the same list.
                    finalExportList = outsortcards;
                    break;
            }

            return finalExportList;
        }

        //根据传入的头牌结合出牌的牌面对列表给予牌面排序.
        public static List<EggCardInfo> SuoPaiCardsAgainSort(List<EggCardInfo> suoPaiCards, int outCardType,
            int fengRenPeiNum, int cardvalue)
        {
            // Rebuilds a played set as EggCardInfo in display order for its type, with cardvalue
            // as the head key, filling gaps with fengRenPeiNum cards. If the rebuilt list is not
            // the expected size, suoPaiCards is returned unchanged.
            List<int> cardList = new List<int>();
            for (int i = 0; i < suoPaiCards.Count; i++)
            {
                cardList.Add(suoPaiCards[i].ServerNum);
            }

            List<EggCardInfo> finalExportList = new List<EggCardInfo>();
            // feirenpeiCount is spent as wilds are placed, so each later step sees only those
            // left.
            var feirenpeiCount = GetFengRenPeiCount(cardList, fengRenPeiNum);
            var pureJiPaiList = GetPureJiPaiList(cardList, fengRenPeiNum);
            var fengRenPeiOriginalSortNum = EggCardInfo.GetFengRenPeiOriginalSortNum(fengRenPeiNum);
            //顺子.
            if (outCardType == 6 || outCardType == 15)
            {
                Dictionary<int, List<int>> cardsDict;
                Dictionary<int, int> cardsStat;
                List<int> cardkeys;
                DDZSuperGuanEggCardHelperVersion2.GetCardsInfo(cardList, fengRenPeiNum, out cardsDict, out cardsStat,
                    out cardkeys);
                // Head 9: keys 9 down to 6, then 13. Each key uses its own first card, else a pure
                // wild card when it is the original number, else a fengRenPeiNum card if any
                // remain.
                if (cardvalue == 9)
                {
                    //头序号为9时按 9到6 再加13 排序.
                    for (int i = 9; i >= 6; i--)
                    {
                        if (cardsDict.ContainsKey(i))
                        {
                            finalExportList.Add(new EggCardInfo(cardsDict[i][0], fengRenPeiNum));
                        }
                        else if (fengRenPeiOriginalSortNum == i && pureJiPaiList.Count > 0)
                        {
                            finalExportList.Add(new EggCardInfo(pureJiPaiList[0], fengRenPeiNum));
                        }
                        else if (feirenpeiCount > 0)
                        {
                            finalExportList.Add(new EggCardInfo(fengRenPeiNum, fengRenPeiNum));
                            feirenpeiCount--;
                        }
                    }

                    if (cardsDict.ContainsKey(13))
                    {
                        finalExportList.Add(new EggCardInfo(cardsDict[13][0], fengRenPeiNum));
                    }
                    else if (fengRenPeiOriginalSortNum == 13 && pureJiPaiList.Count > 0)
                    {
                        finalExportList.Add(new EggCardInfo(pureJiPaiList[0], fengRenPeiNum));
                    }
                    else if (feirenpeiCount > 0)
                    {
                        finalExportList.Add(new EggCardInfo(fengRenPeiNum, fengRenPeiNum));
                        feirenpeiCount--;
                    }
                }
                else
                {
                    // Other heads: cardvalue down to cardvalue - 4 with the same fallbacks, e.g.
                    // head 11 lists 11 down to 7.
                    for (int i = cardvalue; i >= cardvalue - 4; i--)
                    {
                        if (cardsDict.ContainsKey(i))
                        {
                            finalExportList.Add(new EggCardInfo(cardsDict[i][0], fengRenPeiNum));
                        }
                        else if (fengRenPeiOriginalSortNum == i && pureJiPaiList.Count > 0)
                        {
                            finalExportList.Add(new EggCardInfo(pureJiPaiList[0], fengRenPeiNum));
                        }
                        else if (feirenpeiCount > 0)
                        {
                            finalExportList.Add(new EggCardInfo(fengRenPeiNum, fengRenPeiNum));
                            feirenpeiCount--;
                        }
                    }
                }

                // A key that could not be filled leaves fewer than five, and suoPaiCards is
                // returned.
                if (finalExportList.Count == 5)
                {
                    return finalExportList;
                }
            }
            else if (outCardType == 5) //三代二.
            {
                Dictionary<int, List<int>> cardsDict;
                Dictionary<int, int> cardsStat;
                List<int> cardkeys;
                DDZSuperGuanEggCardHelperVersion2.GetCardsInfo(cardList, fengRenPeiNum, out cardsDict, out cardsStat,
                    out cardkeys);
                // Head is the key-14 group: the triple is made of pure wild cards with
                // fengRenPeiNum cards placed in front to fill it; pureJiPaiList is then cleared.
                if (cardvalue == 14) //头牌为癞子序号.
                {
                    var jokerCount = pureJiPaiList.Count;
                    switch (jokerCount)
                    {
                        case 3:
                            for (int i = 0; i < jokerCount; i++)
                            {
                                finalExportList.Add(new EggCardInfo(pureJiPaiList[i], fengRenPeiNum));
                            }

                            break;
                        case 2:
                            if (feirenpeiCount > 0)
                            {
                                finalExportList.Add(new EggCardInfo(fengRenPeiNum, fengRenPeiNum));
                                feirenpeiCount--;
                                for (int i = 0; i < jokerCount; i++)
                                {
                                    finalExportList.Add(new EggCardInfo(pureJiPaiList[i], fengRenPeiNum));
                                }
                            }

                            break;
                        case 1:
                            if (feirenpeiCount > 1)
                            {
                                finalExportList.Add(new EggCardInfo(fengRenPeiNum, fengRenPeiNum));
                                finalExportList.Add(new EggCardInfo(fengRenPeiNum, fengRenPeiNum));
                                feirenpeiCount = feirenpeiCount - 2;
                                for (int i = 0; i < jokerCount; i++)
                                {
                                    finalExportList.Add(new EggCardInfo(pureJiPaiList[i], fengRenPeiNum));
                                }
                            }

                            break;
                    }

                    pureJiPaiList.Clear();
                }
                else
                {
                    // Natural head: its own cards, with one or two fengRenPeiNum cards placed
                    // before them when it holds two or one.
                    switch (cardsStat[cardvalue])
                    {
                        case 3:
                            foreach (var temp in cardsDict[cardvalue])
                            {
                                finalExportList.Add(new EggCardInfo(temp, fengRenPeiNum));
                            }

                            break;
                        case 2:
                            if (feirenpeiCount > 0)
                            {
                                finalExportList.Add(new EggCardInfo(fengRenPeiNum, fengRenPeiNum));
                                feirenpeiCount--;
                                foreach (var temp in cardsDict[cardvalue])
                                {
                                    finalExportList.Add(new EggCardInfo(temp, fengRenPeiNum));
                                }
                            }

                            break;
                        case 1:
                            if (feirenpeiCount > 1)
                            {
                                finalExportList.Add(new EggCardInfo(fengRenPeiNum, fengRenPeiNum));
                                finalExportList.Add(new EggCardInfo(fengRenPeiNum, fengRenPeiNum));
                                feirenpeiCount = feirenpeiCount - 2;
                                foreach (var temp in cardsDict[cardvalue])
                                {
                                    finalExportList.Add(new EggCardInfo(temp, fengRenPeiNum));
                                }
                            }

                            break;
                    }
                }

                // The keys other than the head make up the pair.
                var extraFinal = new List<int>();
                foreach (var temp in cardkeys)
                {
                    if (temp != cardvalue)
                    {
                        extraFinal.Add(temp);
                    }
                }

                if (extraFinal.Count == 1)
                {
                    // A joker or natural pair is copied as is; the key-14 group gives its pure
                    // cards plus one fengRenPeiNum card if any remain.
                    if (extraFinal[0] == 16 || extraFinal[0] == 15)
                    {
                        foreach (var temp in cardsDict[extraFinal[0]])
                        {
                            finalExportList.Add(new EggCardInfo(temp, fengRenPeiNum));
                        }
                    }
                    else if (extraFinal[0] == 14)
                    {
                        foreach (var temp in pureJiPaiList)
                        {
                            finalExportList.Add(new EggCardInfo(temp, fengRenPeiNum));
                        }

                        if (feirenpeiCount > 0)
                        {
                            finalExportList.Add(new EggCardInfo(fengRenPeiNum, fengRenPeiNum));
                        }
                    }
                    else
                    {
                        foreach (var temp in cardsDict[extraFinal[0]])
                        {
                            finalExportList.Add(new EggCardInfo(temp, fengRenPeiNum));
                        }
                    }
                }
                else if (extraFinal.Count == 2)
                {
                    // Two other keys: each natural single is paired with a remaining fengRenPeiNum
                    // card; key 14 and larger groups add nothing here.
                    foreach (var temp in extraFinal)
                    {
                        if (temp != 14 && cardsStat[temp] == 1 && feirenpeiCount > 0)
                        {
                            finalExportList.Add(new EggCardInfo(cardsDict[temp][0], fengRenPeiNum));
                            finalExportList.Add(new EggCardInfo(fengRenPeiNum, fengRenPeiNum));
                            feirenpeiCount--;
                        }
                    }
                }

                // Only a full five-card result replaces suoPaiCards.
                if (finalExportList.Count == 5)
                {
                    return finalExportList;
                }
            }
            else if (outCardType == 13 || outCardType == 2 || outCardType == 3) //炸弹 对子 三张.
            {
                Dictionary<int, List<int>> cardsDict;
                Dictionary<int, int> cardsStat;
                List<int> cardkeys;
                DDZSuperGuanEggCardHelperVersion2.GetCardsInfo(cardList, fengRenPeiNum, out cardsDict, out cardsStat,
                    out cardkeys);

                // Bomb, pair or triple on two keys: the head key's cards, then one fengRenPeiNum
                // card per card still needed, but only if enough remain.
                if (cardkeys.Count == 2)
                {
                    foreach (var temp in cardsDict[cardvalue])
                    {
                        finalExportList.Add(new EggCardInfo(temp, fengRenPeiNum));
                    }

                    var count = cardList.Count - cardsDict[cardvalue].Count;
                    //对截取剩余进行癞子处理.
                    if (count > 0 && feirenpeiCount >= count)
                    {
                        for (int i = 0; i < count; i++)
                        {
                            finalExportList.Add(new EggCardInfo(fengRenPeiNum, fengRenPeiNum));
                        }
                    }

                    if (finalExportList.Count == cardList.Count)
                    {
                        return finalExportList;
                    }
                }
            }
            else if (outCardType == 7) //连对.
            {
                Dictionary<int, List<int>> cardsDict;
                Dictionary<int, int> cardsStat;
                List<int> cardkeys;
                DDZSuperGuanEggCardHelperVersion2.GetCardsInfo(cardList, fengRenPeiNum, out cardsDict, out cardsStat,
                    out cardkeys);
                //传入的为7的情况需要与13组合.
                List<int> tempFinalArray = new List<int>();
                // Head 7: pairs at 7 and 6, then 13 if both were found; other heads take pairs at
                // cardvalue down to cardvalue - 2.
                if (cardvalue == 7)
                {
                    var cardsDict7FindSuccess = true;
                    for (int i = 0; i < 2; i++)
                    {
                        if (!CanFind2NeedSortCard(cardsDict, fengRenPeiNum, pureJiPaiList, cardvalue - i,
                                tempFinalArray, ref feirenpeiCount))
                        {
                            cardsDict7FindSuccess = false;
                            break;
                        }
                    }

                    if (cardsDict7FindSuccess)
                    {
                        CanFind2NeedSortCard(cardsDict, fengRenPeiNum, pureJiPaiList, 13,
                            tempFinalArray, ref feirenpeiCount);
                    }
                }
                else
                {
                    for (int i = cardvalue; i >= cardvalue - 2; i--)
                    {
                        if (!CanFind2NeedSortCard(cardsDict, fengRenPeiNum, pureJiPaiList, i, tempFinalArray,
                                ref feirenpeiCount))
                        {
                            break;
                        }
                    }
                }

                // Six cards means all three pairs were placed.
                if (tempFinalArray.Count == 6)
                {
                    foreach (var temp in tempFinalArray)
                    {
                        finalExportList.Add(new EggCardInfo(temp, fengRenPeiNum));
                    }

                    return finalExportList;
                }
            }
            else if (outCardType == 8) //飞机.
            {
                Dictionary<int, List<int>> cardsDict;
                Dictionary<int, int> cardsStat;
                List<int> cardkeys;
                DDZSuperGuanEggCardHelperVersion2.GetCardsInfo(cardList, fengRenPeiNum, out cardsDict, out cardsStat,
                    out cardkeys);
                //传入的为6的情况需要与13组合.
                List<int> tempFinalArray = new List<int>();
                // Plane head 6: triples at 6 then 13; other heads at cardvalue then cardvalue - 1.
                if (cardvalue == 6)
                {
                    if (CanFind3NeedSortCard(cardsDict, fengRenPeiNum, pureJiPaiList, cardvalue, tempFinalArray,
                            ref feirenpeiCount))
                    {
                        CanFind3NeedSortCard(cardsDict, fengRenPeiNum, pureJiPaiList, 13,
                            tempFinalArray, ref feirenpeiCount);
                    }
                }
                else
                {
                    if (CanFind3NeedSortCard(cardsDict, fengRenPeiNum, pureJiPaiList, cardvalue,
                            tempFinalArray, ref feirenpeiCount))
                    {
                        CanFind3NeedSortCard(cardsDict, fengRenPeiNum, pureJiPaiList, cardvalue - 1, tempFinalArray,
                            ref feirenpeiCount);
                    }
                }

                if (tempFinalArray.Count == 6)
                {
                    foreach (var temp in tempFinalArray)
                    {
                        finalExportList.Add(new EggCardInfo(temp, fengRenPeiNum));
                    }

                    return finalExportList;
                }
            }

            // Types not handled above, and rebuilds that come up short, return the input list
            // itself.
            return suoPaiCards;
        }

        #endregion
    }
}
