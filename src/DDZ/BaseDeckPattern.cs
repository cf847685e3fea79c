/*
 * Classifies played cards into patterns and finds candidate plays for a card game in which each
 * card is a string scored through CardTransfer.CARD_SCORE_MAP. The base class defines the virtual
 * contract that subclasses override: patternScore, preciseMatch, greedyMatch, allFollowable and
 * its wildcard variant. It also provides the static helpers groupby and sortscore, which count
 * copies per rank and order cards by score. Subclasses cover single cards, same-rank stacks that
 * wildcards can fill, a core group with attached groups, and fixed joker combinations. Some
 * preciseMatch overrides read only the card list and others only the counts, so both arguments
 * must describe the same cards.
 */
using System;
using System.Collections.Generic;

namespace DDZ
{
	//手牌模式基类
	//分为两类：基础模式和组合模式
	//基础牌型判断前，需传入按类别分好类的牌组
	//该基类为手牌模式基类
	public class BaseDeckPattern
	{
		//工具方法：将出牌按类别分组（每一种出牌有几张牌）
		public static Dictionary<string, int> groupby(List<string> deckCards)
		{
			// Counts the copies of each card string. For example, ["5","5","K"] gives
			// {"5":2,"K":1}, and an empty list gives an empty dictionary. Most overrides below
			// work from these counts.
			Dictionary<string, int> deckGroups = new Dictionary<string, int>();
			foreach (string curDeckCard in deckCards)
			{
				if (deckGroups.ContainsKey(curDeckCard))
				{
					deckGroups[curDeckCard] = deckGroups[curDeckCard] + 1;
				}
				else
				{
					deckGroups[curDeckCard] = 1;
				}
			}
			return deckGroups;
		}

		public static List<string> sortscore(List<string> deckCards)
		{
			// Sorts the caller's list in place, ascending by score, and returns that same list
			// instance, so the caller sees the new order.
			deckCards.Sort(
				delegate (string x, string y)
				{
					return CardTransfer.CARD_SCORE_MAP[x] - CardTransfer.CARD_SCORE_MAP[y];
				}
			);
			return deckCards;
		}

		public virtual String patternName()
		{ return ""; }
		/// <summary>
		/// Equality is decided by patternName alone. The base returns an empty string, so any two
		/// patterns that don't override it compare equal; DeckPatternAggregate and
		/// DeckPattern_XXXYZ are such patterns here.
		/// </summary>
		public bool __eq__(BaseDeckPattern other)
		{ return patternName() == other.patternName(); }
		public bool __ne__(BaseDeckPattern other)
		{ return patternName() != other.patternName(); }
		/// <summary>
		/// 出牌分析，返回出牌的分类结果{"value": int, ...other args}
		///基础牌型：
		///如果出牌符合当前牌型返回dict，否则返回null
		///value：牌型的比较权重，正整数，相同牌型时，value越大权重越大
		///组合牌型：
		///如果出牌符合当前牌型返回dict，否则返回null
		///value：牌的核心权重，用于同牌型的多个组合时的比较，即比较该组合model的第一张牌的权重
		///basic_pattern：组合牌型中包含的基础牌型
		///basic_cards：组合牌型中包含的基础牌型的具体牌
		/// </summary>
		/// <param name="cards"></param>
		/// <returns></returns>
		public virtual Dictionary<string, System.Object> patternScore(List<string> cards)
		{
			// A null result means the cards are not this pattern, so a subclass that doesn't
			// override this method never matches.
			Dictionary<string, System.Object> result = null;
			return result;
		}

		//贪心匹配接口：相同手牌模式下，给定手牌，寻找该牌模式下最小的出牌组合
		public virtual List<List<string>> greedyMatch(List<string> deckCards, Dictionary<string, int> deckGroups)
		{
			// The base defaults return null or false, so callers of a pattern without an override
			// get no candidate list.
			List<List<string>> result = null;
			return result;
		}
		//精确匹配接口：相同手牌模式下，给定手牌，判断该牌模式下该出牌组合是否为可出牌组合
		public virtual bool preciseMatch(List<string> deckCards, Dictionary<string, int> deckGroups)
		{
			return false;
		}

		//相同手牌模式下，给定手牌和指定牌，寻找该牌模式下所有可以击败指定牌的出牌组合
		public virtual List<List<string>> allFollowable(List<string> patternCards, List<string> deckCards)
		{
			List<List<string>> result = null;
			return result;
		}
		//相同手牌模式下，给定手牌和指定牌，寻找该牌模式下所有可以击败指定牌的出牌组合
		//赖子牌形式：对子不要因为5566可以变成，5566赖子赖子
		public virtual List<List<string>> allFollowableLaizi(List<string> patternCards, List<string> deckCards, List<string> laiziCardsAfterGroup)
		{
			List<List<string>> result = null;
			return result;
		}
	}
	//基础牌型
	//如单张，对子，炸弹等
	//基础模式类需重写命名patternName，出牌牌型分析方法patternScore
	//基础模式类可选择性重写贪心匹配、精确匹配、可压制出牌方法
	public class DeckPatternBasic : BaseDeckPattern
	{
	}
    //组合牌型
    //如三带一，三带二，飞机带翅膀等需基础牌型组成的复杂牌型
    //组合模式类需重写命名patternName，出牌牌型分析方法patternScore，贪心匹配、精确匹配、可压制出牌方法
    //组合模式类需自定义一个与patternScore格式相同的方法，获取组合牌中的核心基础牌型（通常用于可压制出牌方法中）
    public class DeckPatternComposite : BaseDeckPattern
    {
		//获取组合牌中的核心基础牌型的名称字符串
		public virtual String basicPatternName()
		{ return ""; }
		//获取组合牌的核心基础牌的列表integer
		public virtual List<string> basicCards(List<string> cards)
		{
			List<string> result = null;
			return result;
		}
	}
    /// <summary>
    /// XXXYZ,XXX为最大核心牌，YZ可为单牌或对子等
    /// 飞机带机翅，三带一，三带一对，四带两单等
    /// keyIdx 为特有核心牌XXX索引
    /// countList 为各类牌的数量 例如，[3, 2, 0],
    /// </summary>
    public class DeckPattern_XXXYZ : DeckPatternComposite
    {
        /// <summary>
        /// Holds the size of each group in the pattern. Its sum is the exact card count
        /// preciseMatch requires, and its entry at keyIdx is the size of the core group.
        /// </summary>
        private List<int> countList;
        private int keyIdx;//特有核心牌索引

        /// <summary>
        /// Keeps the reference to the caller's list rather than a copy.
        /// </summary>
        public DeckPattern_XXXYZ(List<int> countList, int keyIdx)
        {
            this.countList = countList;
            this.keyIdx = keyIdx;
        }

        //取得卡牌的分数
        public override Dictionary<string, System.Object> patternScore(List<string> cards)
        {
            // Returns the score of the first rank, in the dictionary's enumeration order, that has
            // at least as many copies as the core group, or null if there is none. For example,
            // with countList [3,1], keyIdx 0 and cards 7,7,7,4, the value is the score of "7".
            Dictionary<string, int> deckGroups = groupby(cards);
            foreach(string score in deckGroups.Keys)
            {
                if(deckGroups[score] >= countList[keyIdx])
                {
                    Dictionary<string, Object> resultDict = new Dictionary<string, Object>();
                    resultDict.Add("value", CardTransfer.CARD_SCORE_MAP[score]);
                    return resultDict;
                }
            }
            return default;
        }

        private int SumList(List<int> list)
        {
            int sum = 0;
            for(int i = 0; i < list.Count; i++) {
                sum += list[i];
            }
            return sum;
        }

        //检查是否正确的牌
        public override bool preciseMatch(List<string> deckCards, Dictionary<string, int> deckGroups)
        {
            // The hand size must equal the total of countList; for example, [3,1] needs exactly 4
            // cards.
            if (deckCards.Count != SumList(countList))
            {
                return default;
            }
            String keyCard = null;
            List<int> valueList = new List<int>();
            // A rank whose count equals the core size exactly becomes keyCard, and every other
            // rank's count goes to valueList. If several ranks qualify, the last one enumerated is
            // kept and the others appear in neither.
            foreach (KeyValuePair<string, int> kvp in deckGroups)
            {
                string card = kvp.Key;
                int value = kvp.Value;
                if (value == countList[keyIdx])
                {
                    keyCard = card;
                }
                else
                {
                    valueList.Add(value);
                }
			}
            if (keyCard == null)
            {
                return default;
            }
            // Descending order makes each attached group draw from the largest remaining rank
            // first.
            valueList.Sort();
            valueList.Reverse();
            // Each non-core entry of countList is subtracted from the front group. A group that
            // reaches zero is removed, a negative result fails, and a positive remainder stays at
            // the front for the next entry. Trace with [3,1,1] and 5,5,5,9,9: valueList is [2],
            // i=1 leaves 1, i=2 leaves 0 and removes it, and the method returns true.
            for (int i = 0; i < countList.Count; i++)
            {
                if (i != keyIdx)
                {
                    if (valueList.Count == 0) {
                        return default;
                    }
                    valueList[0] = valueList[0] - countList[i];
                    if (valueList[0] == 0)
                    {
                        valueList.RemoveAt(0);
                    }
                    else if (valueList[0] <= 0)
                    {
                        return default;
                    }
                }
            }
            return true;
        }

		//基础组合牌，只把那几张牌作为核心，混合到牌堆里面去！
		public override List<string> basicCards(List<string> cards)
        {
            // Returns core-size copies of the first rank holding at least that many cards, or null
            // if none does. For example, 8,8,8,3 with a core of 3 gives [8,8,8]. Unlike
            // preciseMatch, a rank with extra copies is accepted.
            Dictionary<string, int> deckGroups = groupby(cards);
            int keyCount = countList[keyIdx];
            foreach (string score in deckGroups.Keys)
            {
                if (deckGroups[score] >= keyCount)
                {
                    List<string> resultCards = new List<string>();
                    for(int i = 0; i < keyCount; i++)
                    {
                        resultCards.Add(score);
                    }
                    return resultCards;
                }
			}
			return null;
		}

    }
    //特殊模式
    //该组模式无手牌选择，出牌只有一种法则
    public class DeckPatternSpecific : DeckPatternBasic
    {
        /// <summary>
        /// The exact cards of this pattern. Their order matters to preciseMatch.
        /// </summary>
        private List<string> specificCards;
        public DeckPatternSpecific(List<string> specificCards)
        {
            this.specificCards = specificCards;
        }

        public override List<List<string>> greedyMatch(List<string> deckCards, Dictionary<string, int> deckGroups)
        {
            // Counts are decremented on tempGroups, so a card listed twice needs two copies in
            // hand; "joker","joker","JOKER" needs at least 2 of joker and 1 of JOKER. The
            // ContainsKey test on deckGroups guards the tempGroups index. Failure returns an empty
            // list, not null; success returns one entry, which is the specificCards list itself.
            Dictionary<string, int> tempGroups = CopyTool.CopyStrIntDic(deckGroups);
            foreach(string card in specificCards) {
                if (!deckGroups.ContainsKey(card) || tempGroups[card] <= 0)
                {
                    return new List<List<string>>();
                }
                tempGroups[card] -= 1;
            }
            List<List<string>> result = new List<List<string>>();
            result.Add(specificCards);
            return result;
        }

        /// <summary>
        /// Builds a comparison key that starts with "[" and joins the items with ", ". Only
        /// preciseMatch uses it.
        /// </summary>
        private String TransListToString(List<string> list)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder("[");
            for (int i = 0; i < list.Count; i++)
            {
                sb.Append(list[i]);
                if (i < list.Count - 1)
                {
                    sb.Append(", ");
                }
            }
            return sb.ToString();
        }

        public override bool preciseMatch(List<string> deckCards, Dictionary<string, int> deckGroups)
        {
            // Reorders the caller's deckCards in place by score, then compares the two lists as
            // strings. A match needs the same cards in the same order, so specificCards must
            // already be in the order sortscore produces. deckGroups is ignored.
            BaseDeckPattern.sortscore(deckCards);
            return TransListToString(specificCards).Equals(TransListToString(deckCards));
        }
    }

    //单牌
    public class DeckPattern_SINGLE : DeckPatternBasic
    {
        public override String patternName()
        {
            return "3";
        }

        public override bool preciseMatch(List<string> deckCards, Dictionary<string, int> deckGroups)
        {
            // Only the count is checked, so any one card qualifies.
            return 1 == deckCards.Count;
        }

        public override Dictionary<string, object> patternScore(List<string> cards)
        {
            Dictionary<string, System.Object> resultDict = new Dictionary<string, System.Object>();
            // The single card's score is the comparison value. At least one card is expected.
            resultDict.Add("value", CardTransfer.CARD_SCORE_MAP[cards[0]]);
            return resultDict;
        }

        public override List<List<string>> greedyMatch(List<string> deckCards, Dictionary<string, int> deckGroups)
        {
            // Gives one candidate per card, so duplicate cards give duplicate singles. The list is
            // sorted ascending so the weakest single comes first.
            List<List<string>> result = new List<List<string>>();
            foreach(string curDeckCard in deckCards)
            {
                result.Add(new List<string>() { curDeckCard });
            }
            result.Sort(
                delegate (List<string> left, List<string> right)
                {
                    return CardTransfer.CARD_SCORE_MAP[left[0]] - CardTransfer.CARD_SCORE_MAP[right[0]];
                }
            );
            return result;
        }

        public override List<List<string>> allFollowable(List<string> patternCards, List<string> deckCards)
        {
            List<List<string>> result = new List<List<string>>();
            foreach(string curDeckCard in deckCards)
            {
                // Only cards scoring strictly above the led card patternCards[0] are kept, so a
                // card of equal rank cannot follow.
                if(CardTransfer.CARD_SCORE_MAP[curDeckCard] > CardTransfer.CARD_SCORE_MAP[patternCards[0]])
                {
                    result.Add(new List<string>() { curDeckCard });
                }
            }
            return result;
        }
        public override List<List<string>> allFollowableLaizi(List<string> patternCards, List<string> deckCards, List<string> laiziCardsAfterGroup)
        {
            // Wildcards change nothing for singles. The result matches allFollowable, and
            // laiziCardsAfterGroup is not read.
            List<List<string>> result = new List<List<string>>();
            foreach (string curDeckCard in deckCards)
            {
                if (CardTransfer.CARD_SCORE_MAP[curDeckCard] > CardTransfer.CARD_SCORE_MAP[patternCards[0]])
                {
                    result.Add(new List<string>() { curDeckCard });
                }
            }
            return result;
        }
    }

    //聚合模式：多张牌点数相同，用于普通炸弹，王炸等
    public class DeckPatternAggregate : DeckPatternBasic
    {
        /// <summary>
        /// The number of identical cards that form the stack.
        /// </summary>
        public int stackCount;
        public DeckPatternAggregate(int stackCount)
        {
            this.stackCount = stackCount;
        }

        public override List<List<string>> greedyMatch(List<string> deckCards, Dictionary<string, int> deckGroups)
        {
            List<List<string>> result = new List<List<string>>();
			// Each rank with at least stackCount copies yields one candidate of exactly stackCount
			// copies. For example, stackCount 4 with {7:5, 9:2} gives [[7,7,7,7]]. Candidates are
			// then sorted ascending by score.
			foreach (var kvp in deckGroups)
			{
                string key = kvp.Key;
                int value = kvp.Value;
                if(value >= stackCount)
                {
                    List<string> cards = new List<string>();
                    for(int i = 0; i < stackCount; i++)
                    {
                        cards.Add(key);
                    }
                    result.Add(cards);
                }
			}
            result.Sort(
                delegate (List<string> left, List<string> right)
                {
                    return CardTransfer.CARD_SCORE_MAP[left[0]] - CardTransfer.CARD_SCORE_MAP[right[0]];
                }
            );
            return result;
        }

        public override bool preciseMatch(List<string> deckCards, Dictionary<string, int> deckGroups)
        {
            // Only deckGroups is read. It must hold exactly one distinct rank with exactly
            // stackCount copies, so five of a kind fails when stackCount is 4.
            if (1 != deckGroups.Keys.Count)
            {
                return default;
            }
            int v = 0;
            foreach(int value in deckGroups.Values)
            {
                v = value;
                break;
            }
            if (v != stackCount)
            {
                return default;
            }
            return true;
        }

        public override Dictionary<string, object> patternScore(List<string> cards)
        {
            Dictionary<string, object> resultDict = new Dictionary<string, object>();
            // cards[0] is enough here because every card in a stack has the same rank.
            resultDict.Add("value",CardTransfer.CARD_SCORE_MAP[cards[0]]);
            return resultDict;
        }

        public override List<List<string>> allFollowable(List<string> patternCards, List<string> deckCards)
        {
            List<List<string>> result = new List<List<string>>();
            // Works like greedyMatch on freshly counted cards, but keeps only ranks scoring
            // strictly above patternCards[0]. The result stays in enumeration order and is not
            // sorted.
            Dictionary<string, int> deckGroups = groupby(deckCards);
            foreach(KeyValuePair<string, int> kvp in deckGroups)
            {
                string key = kvp.Key;
                int value = kvp.Value;
                if(value >= stackCount && CardTransfer.CARD_SCORE_MAP[key] > CardTransfer.CARD_SCORE_MAP[patternCards[0]])
                {
                    List<string> t = new List<string>();
                    for(int i = 0; i < stackCount; i++)
                    {
                        t.Add(key);
                    }
                    result.Add(t);
                }
            }
            return result;
        }

        //出牌时量多了赖子就不要这么多张牌组合起来，太难搞了
        public override List<List<string>> allFollowableLaizi(List<string> patternCards, List<string> deckCards, List<string> laiziCardsAfterGroup)
        {
            List<List<string>> result = new List<List<string>>();
            Dictionary<string, int> deckGroups = groupby(deckCards);

            //正常牌总数量
            int normalCardNum = 0;
            //第一个赖子数量
            int deckCard1 = 0;
            //第二个赖子数量
            int deckCard2 = 0;
            //第一个赖子
            String laiziCard1 = "";
            //第二个赖子
            String laiziCard2 = "";
            // Only one or two wildcard ranks are handled; any other count leaves normalCardNum at
            // 0, so only natural stacks are offered. normalCardNum becomes the total number of
            // wildcard copies in hand, and deckCard1 and deckCard2 the count for each rank. A
            // wildcard rank not in hand adds nothing.
            if(laiziCardsAfterGroup.Count == 1)
            {
                //换赖子接炸弹只有一种变换
                //1.若该牌与牌堆里的牌组合后能大于上家：返回该牌与该赖子构成的的炸弹
                if (deckGroups.ContainsKey(laiziCardsAfterGroup[0]))
                {
                    normalCardNum = deckGroups[laiziCardsAfterGroup[0]];
                    deckCard1 = deckGroups[laiziCardsAfterGroup[0]];
                    laiziCard1 = laiziCardsAfterGroup[0];
                }
            }else if(laiziCardsAfterGroup.Count == 2)
            {
                if (deckGroups.ContainsKey(laiziCardsAfterGroup[0]))
                {
                    normalCardNum += deckGroups[laiziCardsAfterGroup[0]];
                    deckCard1 = deckGroups[laiziCardsAfterGroup[0]];
                    laiziCard1 = laiziCardsAfterGroup[0];
                }
                if (deckGroups.ContainsKey(laiziCardsAfterGroup[1]))
                {
                    normalCardNum += deckGroups[laiziCardsAfterGroup[1]];
                    deckCard2 = deckGroups[laiziCardsAfterGroup[1]];
                    laiziCard2 = laiziCardsAfterGroup[1];
                }
            }

            foreach (KeyValuePair<string, int> kvp in deckGroups)
            {
                string key = kvp.Key;
                int value = kvp.Value;

                //这里是炸弹逻辑，可以去除赖子换牌
                if (value >= stackCount && CardTransfer.CARD_SCORE_MAP[key] > CardTransfer.CARD_SCORE_MAP[patternCards[0]])
                {
                    List<string> t = new List<string>();
                    for (int i = 0; i < stackCount; i++)
                    {
                        t.Add(key);
                    }
                    result.Add(t);
                }

                //这里是赖子逻辑，可以优化赖子换牌的造型
                if (normalCardNum > 0 && key != laiziCard1 && key != laiziCard2 
                    && CardTransfer.CARD_SCORE_MAP[key] > CardTransfer.CARD_SCORE_MAP[patternCards[0]]
                    && key != "joker" && key != "JOKER")
                {
                    // i is the number of natural copies, from 1 up to the count held. The
                    // remaining stackCount - i must be positive, which leaves full natural stacks
                    // to the branch above, and must not exceed the total wildcard copies.
                    for (int i = 1; i <= value; i++)
                    {
                        if (stackCount - i > 0 && normalCardNum >= stackCount - i)
                        {
                            int laiziCardNum = stackCount - i;
                            // j wildcards come from laiziCard1 and the rest from laiziCard2, each
                            // within its held count, with one candidate per valid split. Trace
                            // with stackCount 4, two "9"s and one of each wildcard: i=1 needs 3,
                            // more than the 2 held, so it is skipped. i=2 needs 2: j=0 fails
                            // because laiziCard2 has only 1, and j=1 gives
                            // [9,9,laiziCard1,laiziCard2]. With one wildcard rank, deckCard2 is 0,
                            // so only j equal to the full need survives.
                            for (int j = 0; j <= deckCard1; j++)
                            {
                                if (laiziCardNum >= j && deckCard2 >= laiziCardNum - j)
                                {
                                    List<string> t = new List<string>();
                                    for (int z = 0; z < i; z++)
                                    {
                                        t.Add(key);
                                    }
                                    for (int z = 0; z < j; z++)
                                    {
                                        t.Add(laiziCard1);
                                    }
                                    for (int z = 0; z < laiziCardNum - j; z++)
                                    {
                                        t.Add(laiziCard2);
                                    }
                                    result.Add(t);
                                }
                            }
                        }
                    }
                }
            }
            return result;
        }
    }
    /*
    以下为方便使用，定义的特殊牌型
    joker_JOKER
    joker_joker_JOKER_JOKER
    joker_JOKER_JOKER
    joker_joker_JOKER

    王炸
    四王炸
    三王炸
    大王炸
    */

    //王炸
    public class DeckPattern_joker_JOKER : DeckPatternSpecific
    {
        /// <summary>
        /// The parameterless constructor supplies the fixed pair.
        /// </summary>
        public DeckPattern_joker_JOKER() : this(new List<string> { "joker", "JOKER" })
        {
        }

        public DeckPattern_joker_JOKER(List<string> specificCards) : base(specificCards)
        {
        }

        public override String patternName()
        {
            return "joker_JOKER";
        }
        public override Dictionary<string, object> patternScore(List<string> cards)
        {
            Dictionary<string, Object> resultDict = new Dictionary<string, Object>();
            // The value is JOKER's score whatever cards are passed in.
            resultDict.Add("value", CardTransfer.CARD_SCORE_MAP["JOKER"]);
            return resultDict;
        }
    }

    //四王炸
    public class DeckPattern_joker_joker_JOKER_JOKER : DeckPatternSpecific
    {
        public DeckPattern_joker_joker_JOKER_JOKER() : this(new List<string> { "joker", "joker", "JOKER", "JOKER" })
        {
        }

        public DeckPattern_joker_joker_JOKER_JOKER(List<string> specificCards) : base(specificCards)
        {
        }

        public override String patternName()
        {
            return "joker_joker_JOKER_JOKER";
        }
        public override Dictionary<string, object> patternScore(List<string> cards)
        {
            // The value is the sum of the scores of the cards passed in, not of specificCards.
            int score = 0;
			foreach (string deckCard in cards)
			{
                score += CardTransfer.CARD_SCORE_MAP[deckCard];
			}
            Dictionary<string, Object> resultDict = new Dictionary<string, Object>();
            resultDict.Add("value", score);
            return resultDict;
        }
    }
    //三王炸
    public class DeckPattern_joker_JOKER_JOKER : DeckPatternSpecific{
        public DeckPattern_joker_JOKER_JOKER() : this(new List<string> { "joker", "JOKER", "JOKER" })
        {
        }

        public DeckPattern_joker_JOKER_JOKER(List<string> specificCards) : base(specificCards)
        {
        }

        public override String patternName()
        {
            return "joker_JOKER_JOKER";
        }
        public override Dictionary<string, object> patternScore(List<string> cards)
        {
            // Scored the same way as the four-card pattern: the sum of the passed cards' scores.
            int score = 0;
			foreach (string deckCard in cards)
			{
                score += CardTransfer.CARD_SCORE_MAP[deckCard];
			}
            Dictionary<string, Object> resultDict = new Dictionary<string, Object>();
            resultDict.Add("value", score);
            return resultDict;
        }
    }
    //大王炸
    public class DeckPattern_joker_joker_JOKER : DeckPatternSpecific
    {
        public DeckPattern_joker_joker_JOKER() : this(new List<string> { "joker", "joker", "JOKER" })
        {
        }

        public DeckPattern_joker_joker_JOKER(List<string> specificCards) : base(specificCards)
        {
        }

        public override String patternName()
        {
            return "joker_joker_JOKER";
        }
        public override Dictionary<string, object> patternScore(List<string> cards)
        {
            // Sums the passed cards' scores as well, so these three-card patterns compare by their
            // total.
            int score = 0;
			foreach (string deckCard in cards)
			{
                score += CardTransfer.CARD_SCORE_MAP[deckCard];
			}
            Dictionary<string, Object> resultDict = new Dictionary<string, Object>();
            resultDict.Add("value", score);
            return resultDict;

        }
    }
}
