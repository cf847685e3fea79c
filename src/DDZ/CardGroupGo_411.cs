/*
 * Builds every four-with-two-singles play that a hand can make against the group just played,
 * using wildcards to fill gaps. GetCandidateCardGroupList checks the play type and then branches
 * on how many wildcards there are (0 to 6). Each branch calls a set of builders, and each builder
 * finds groups with FindDividedCardByCount and drops values that lose via IsBiggerThanPlayedCards.
 * A builder gives wildcards new values on a list from CopyCardInfoGoList and wraps the cards in a
 * CardGroupGo typed FOUR_WITH_TWO_SINGLE. In every builder the group level comes from the
 * SortedNum the four is made of, and a builder returns null when its shape is missing or too weak.
 */
using System.Collections.Generic;


namespace DDZ
{
    /// <summary>
    /// 411  Four with two single. 四带二。
    /// </summary>
    public class CardGroupGo_411 : CardGroupGo_Base
    {

        
        
        /// <summary>
        /// 获取候选板型列表
        /// </summary>
        public List<CardGroupGo> GetCandidateCardGroupList(List<CardInfoGo> laiziList, List<DividedCardGo> dividedList, CardGroupGo playedCardGroup )
        {
            //先检查类型是否正确
            if (!CanPlay(playedCardGroup, CardGroupTypeGo.FOUR_WITH_TWO_SINGLE))
            {
                // A played group that CanPlay rejects for this type gives null, while a valid type
                // with no matching hand gives an empty list, so callers can tell the two apart.
                return null;
            }
            
        
            // The wildcard count alone picks the branch; a count outside 0..6 matches no case and
            // the empty list is returned unchanged.
            int wildcardCount = laiziList.Count;
            List<CardGroupGo> validGroupList = new List<CardGroupGo>();
        
            switch (wildcardCount)
            {
                case 0:
                    // With no wildcards the only shape tried is a natural four plus whatever
                    // groups remain.
                    AddGroup2List(ref validGroupList,TryGetValid411_WildcardCount0(dividedList, playedCardGroup), false);
                    break;
                case 1:
                    // One wildcard can go two ways: it completes a triple into a four (1a), or it
                    // keeps its own value as an attached card beside a natural four (1b). Both
                    // results are kept when both apply.
                    AddGroup2List(ref validGroupList,TryGetValid411_WildcardCount1a(laiziList, dividedList, playedCardGroup), false);
                    AddGroup2List(ref validGroupList,TryGetValid411_WildcardCount1b(laiziList, dividedList, playedCardGroup), false);
         
                    break;
                case 2:
                    // Two wildcards: 2a completes a triple and copies the first leftover's value,
                    // 2b makes either of two pairs the four, 2c keeps both wildcards as
                    // attachments to a natural four, and 2d lifts a pair to a four.
                    AddGroup2List(ref validGroupList,TryGetValid411_WildcardCount2a(laiziList, dividedList, playedCardGroup), false);
                    AddGroupList2List(ref validGroupList,TryGetValid411_WildcardCount2b(laiziList, dividedList, playedCardGroup));
                    AddGroup2List(ref validGroupList,TryGetValid411_WildcardCount2c(laiziList, dividedList, playedCardGroup), false);
                    AddGroup2List(ref validGroupList,TryGetValid411_WildcardCount2d(laiziList, dividedList, playedCardGroup), false);
           
                    break;
                case 3:
                    // Three wildcards: 3abc builds a four on each group when no pair or triple
                    // exists, 3a works from a pair plus a single, and 3b completes a triple and
                    // keeps two wildcards as attachments.
                    AddGroupList2List(ref validGroupList,TryGetValid411_WildcardCount3abc(laiziList, dividedList, playedCardGroup));
                    AddGroupList2List(ref validGroupList,TryGetValid411_WildcardCount3a(laiziList, dividedList, playedCardGroup));
                    AddGroup2List(ref validGroupList,TryGetValid411_WildcardCount3b(laiziList, dividedList, playedCardGroup), false);
        
                    break;
                case 4:
                    // Four wildcards: 4a lifts a pair, 4b uses one of exactly two groups, and the
                    // last two builders make a four on SortedNum 13 and on the lowest value that
                    // beats the played group.
                    AddGroup2List(ref validGroupList,TryGetValid411_WildcardCount4a(laiziList, dividedList, playedCardGroup), false);
                    AddGroupList2List(ref validGroupList,TryGetValid411_WildcardCount4b(laiziList, dividedList, playedCardGroup));
                    AddGroup2List(ref validGroupList,TryGetValid411_Biggest(laiziList, dividedList, playedCardGroup), false);
                    AddGroup2List(ref validGroupList,TryGetValid411_Smallest(laiziList, dividedList, playedCardGroup), false);
          
                    break;
                case 5:
                    // Five wildcards use only the SortedNum-13 builder and the
                    // lowest-winning-value builder.
                    AddGroup2List(ref validGroupList,TryGetValid411_Biggest(laiziList, dividedList, playedCardGroup), false);
                    AddGroup2List(ref validGroupList,TryGetValid411_Smallest(laiziList, dividedList, playedCardGroup), false);
          
                    break;
                case 6:
                    // Six wildcards mean the hand has no natural card, so only the all-wildcard
                    // builder is tried.
                    AddGroupList2List(ref validGroupList,TryGetValid6_TotalWild(laiziList, dividedList, playedCardGroup));

                    break;
            }

            return validGroupList;
        }


        /// <summary>
        /// Takes the group that FindDividedCardByCount finds with four cards. If its level beats
        /// the played group, it returns those four followed by the cards of every group left in
        /// others. No wildcard is involved; a missing or weaker four gives null.
        /// </summary>
        CardGroupGo TryGetValid411_WildcardCount0(List<DividedCardGo> dividedList, CardGroupGo playedCardGroup)
        {
            List<DividedCardGo> others = null;
            DividedCardGo dividedCardGo;
            // others receives the groups not picked; their cards become the attachments.
            dividedCardGo = FindDividedCardByCount(dividedList,4,out others);
            if (dividedCardGo != null)
            {
                // The level is taken from the four's SortedNum; it is both the value compared with
                // the played group and the level stored on the result.
                int groupLv = GetCardLvBySortedNum(dividedCardGo.SortedNum);
                if (!IsBiggerThanPlayedCards(groupLv, playedCardGroup))
                {
                    return null;
                }
           
                List<CardInfoGo> cardList = new List<CardInfoGo>();
                 cardList.AddRange(dividedCardGo.CardList);
                for (int i = 0; i < others.Count; i++)
                {
                    cardList.AddRange(others[i].CardList);
                }

                return  new CardGroupGo(cardList, CardGroupTypeGo.FOUR_WITH_TWO_SINGLE, groupLv);
            }
            
            return null;
        }
        
        /// <summary>
        /// 1s单王+ AAA    +4--->   AAAA  +   single   
        /// </summary>
        CardGroupGo TryGetValid411_WildcardCount1a(List<CardInfoGo> laiziList,List<DividedCardGo> dividedList, CardGroupGo playedCardGroup)
        {
            List<DividedCardGo> others = null;
            DividedCardGo dividedCardGo;
            // A triple is the base here, and the one wildcard is set to the triple's SortedNum.
            // For example, three cards of SortedNum 9 plus the wildcard give four 9s, and the
            // groups in others follow as attachments.
            dividedCardGo = FindDividedCardByCount(dividedList,3,out others);
            if (dividedCardGo != null)
            {
                int groupLv = GetCardLvBySortedNum(dividedCardGo.SortedNum);
                if (!IsBiggerThanPlayedCards(groupLv, playedCardGroup))
                {
                    return null;
                }
             
                List<CardInfoGo> cardList = new List<CardInfoGo>();
                // The value change is made on the list returned by CopyCardInfoGoList, and that
                // list, not laiziList, is what goes into the group.
                List<CardInfoGo> laiziList1 = CopyCardInfoGoList(laiziList);
                laiziList1[0].WildcardNumChange2DestNum(dividedCardGo.SortedNum);
                cardList.AddRange(laiziList1);
                cardList.AddRange(dividedCardGo.CardList);
                for (int i = 0; i < others.Count; i++)
                {
                    cardList.AddRange(others[i].CardList);
                }

                return  new CardGroupGo(cardList, CardGroupTypeGo.FOUR_WITH_TWO_SINGLE, groupLv);
            }
            
            return null;
        }
        /// <summary>
        /// 1s單王 + QQQQ  --->   QQQQQ  +  single 
        /// </summary>
        CardGroupGo TryGetValid411_WildcardCount1b(List<CardInfoGo> laiziList,List<DividedCardGo> dividedList, CardGroupGo playedCardGroup)
        {
            List<DividedCardGo> others = null;
            DividedCardGo dividedCardGo;
            // Unlike 1a, the wildcard keeps its own value here and counts as one of the two
            // attachments.
            dividedCardGo = FindDividedCardByCount(dividedList,4,out others);
            if (dividedCardGo != null)
            {
                int groupLv = GetCardLvBySortedNum(dividedCardGo.SortedNum);
                if (!IsBiggerThanPlayedCards(groupLv, playedCardGroup))
                {
                    return null;
                }
    
                List<CardInfoGo> cardList = new List<CardInfoGo>();
                cardList.AddRange(dividedCardGo.CardList);
                cardList.AddRange(laiziList);
                // Only others[0] is added, so the result is the natural four, the wildcard and
                // that first leftover group's cards.
                cardList.AddRange(others[0].CardList);

                return  new CardGroupGo(cardList, CardGroupTypeGo.FOUR_WITH_TWO_SINGLE, groupLv);
            }
            
            return null;
            
        }
        /// <summary>
        /// 2s = *2 + JJJ  ---> JJJJJ  +  single + single
        /// </summary>
        CardGroupGo TryGetValid411_WildcardCount2a(List<CardInfoGo> laiziList, List<DividedCardGo> dividedList, CardGroupGo playedCardGroup)
        {
            List<DividedCardGo> others = null;
            DividedCardGo dividedCardGo;
            // A triple is the base; the first wildcard completes it to four and the second copies
            // the first leftover group.
            dividedCardGo = FindDividedCardByCount(dividedList,3,out others);
            if (dividedCardGo != null)
            {
                int groupLv = GetCardLvBySortedNum(dividedCardGo.SortedNum);
                if (!IsBiggerThanPlayedCards(groupLv, playedCardGroup))
                {
                    return null;
                }
                // single1 is the first group left after the triple; its SortedNum is the value the
                // second wildcard takes.
                DividedCardGo single1 = others[0];
                List<CardInfoGo> cardList = new List<CardInfoGo>();
                cardList.AddRange(dividedCardGo.CardList);
                
                List<CardInfoGo> laiziList1 = CopyCardInfoGoList(laiziList);
                laiziList1[0].WildcardNumChange2DestNum(dividedCardGo.SortedNum);
                // The attachments become a matching pair. For example, triple 5 plus single 8 plus
                // two wildcards gives 5555 + 8 + 8.
                laiziList1[1].WildcardNumChange2DestNum(single1.SortedNum);
                cardList.AddRange(laiziList1);
                cardList.AddRange(single1.CardList);

                return  new CardGroupGo(cardList, CardGroupTypeGo.FOUR_WITH_TWO_SINGLE, groupLv);
            }
            
            return null;
        }
        /// <summary>
        /// 2s *1  *1  QQ  JJ ---》JJJJ  + qq + QQ
        /// </summary>
        List<CardGroupGo> TryGetValid411_WildcardCount2b(List<CardInfoGo> laiziList, List<DividedCardGo> dividedList, CardGroupGo playedCardGroup)
        {
            List<DividedCardGo> others = null;
            DividedCardGo dividedCardGo;
            // Finds a first pair, then looks for a second pair only among the groups left over, so
            // the two pairs are distinct groups; without a second pair nothing is built.
            dividedCardGo = FindDividedCardByCount(dividedList,2,out others);
            if (dividedCardGo != null)
            {
                List<DividedCardGo> others2 = null;
                DividedCardGo dividedCardGo2;
                dividedCardGo2 = FindDividedCardByCount(others,2,out others2);
                if (dividedCardGo2 == null)
                {
                    return null;
                }
                
                List<CardGroupGo> validCardGroup = new List<CardGroupGo>();
                int groupLv = GetCardLvBySortedNum(dividedCardGo.SortedNum);
                // First candidate: both wildcards join the first pair to make the four, and the
                // second pair's two cards serve as the attachments.
                if (IsBiggerThanPlayedCards(groupLv, playedCardGroup))
                {
                    List<CardInfoGo> cardList = new List<CardInfoGo>();
                    cardList.AddRange(dividedCardGo.CardList);
                    
                    List<CardInfoGo> laiziList1 = CopyCardInfoGoList(laiziList);
                    laiziList1[0].WildcardNumChange2DestNum(dividedCardGo.SortedNum);
                    laiziList1[1].WildcardNumChange2DestNum(dividedCardGo.SortedNum);
                    cardList.AddRange(laiziList1);
                    cardList.AddRange(dividedCardGo2.CardList);
                    validCardGroup.Add(new CardGroupGo(cardList, CardGroupTypeGo.FOUR_WITH_TWO_SINGLE, groupLv));
                }
                
                // Second candidate: the mirror case with the second pair as the four. For example,
                // pairs 6 and 10 can give 6666 + 10 + 10 and 10 10 10 10 + 6 + 6 when each level
                // beats the played group.
                groupLv = GetCardLvBySortedNum(dividedCardGo2.SortedNum);
                if (IsBiggerThanPlayedCards(groupLv, playedCardGroup))
                {
                    List<CardInfoGo> cardList = new List<CardInfoGo>();
                    // The first pair's cards are added here as the attachments of the second
                    // candidate.
                    cardList.AddRange(dividedCardGo.CardList);
                    
                    List<CardInfoGo> laiziList1 = CopyCardInfoGoList(laiziList);
                    laiziList1[0].WildcardNumChange2DestNum(dividedCardGo2.SortedNum);
                    laiziList1[1].WildcardNumChange2DestNum(dividedCardGo2.SortedNum);
                    cardList.AddRange(laiziList1);
                    cardList.AddRange(dividedCardGo2.CardList);
                    validCardGroup.Add(new CardGroupGo(cardList, CardGroupTypeGo.FOUR_WITH_TWO_SINGLE, groupLv));
                }
                // Null rather than an empty list is returned when neither pair beats the played
                // group.
                if (validCardGroup.Count > 0)
                {
                    return validCardGroup;
                }
            }
            
            return null;
        }
        /// <summary>
        /// 2s  *1  *1   + JJJJ   --->    JJJJJ + JJJJ
        /// </summary>
        CardGroupGo TryGetValid411_WildcardCount2c(List<CardInfoGo> laiziList,List<DividedCardGo> dividedList, CardGroupGo playedCardGroup)
        {
            List<DividedCardGo> others = null;
            DividedCardGo dividedCardGo;
            // With a natural four present, both wildcards keep their values and are the two
            // attachments; no other groups are added.
            dividedCardGo = FindDividedCardByCount(dividedList,4,out others);
            if (dividedCardGo != null)
            {
                int groupLv = GetCardLvBySortedNum(dividedCardGo.SortedNum);
                if (!IsBiggerThanPlayedCards(groupLv, playedCardGroup))
                {
                    return null;
                }
           
                List<CardInfoGo> cardList = new List<CardInfoGo>();
                cardList.AddRange(laiziList);
                cardList.AddRange(dividedCardGo.CardList);
                
                return  new CardGroupGo(cardList, CardGroupTypeGo.FOUR_WITH_TWO_SINGLE, groupLv);
            }
            
            return null;
        }
        /// <summary>
        /// 2s  *1  *1    +  QQ   ---》QQQQQ+ QQ
        /// </summary>
        CardGroupGo TryGetValid411_WildcardCount2d(List<CardInfoGo> laiziList,List<DividedCardGo> dividedList, CardGroupGo playedCardGroup)
        {
            List<DividedCardGo> others = null;
            DividedCardGo dividedCardGo;
            dividedCardGo = FindDividedCardByCount(dividedList,2,out others);
            if (dividedCardGo != null)
            {
                int groupLv = GetCardLvBySortedNum(dividedCardGo.SortedNum);
                if (!IsBiggerThanPlayedCards(groupLv, playedCardGroup))
                {
                    return null;
                }
           
                List<CardInfoGo> cardList = new List<CardInfoGo>();
                List<CardInfoGo> laiziList1 = CopyCardInfoGoList(laiziList);
                // Every wildcard takes the pair's SortedNum; with exactly two wildcards that makes
                // the pair a four.
                for (int i = 0; i < laiziList1.Count; i++)
                {
                    laiziList1[i].WildcardNumChange2DestNum(dividedCardGo.SortedNum);
                }
                cardList.AddRange(laiziList1);
                cardList.AddRange(dividedCardGo.CardList);
                // The groups in others, not the pair, supply the attachments.
                for (int i = 0; i < others.Count; i++)
                {
                    cardList.AddRange(others[i].CardList);
                }
                return  new CardGroupGo(cardList, CardGroupTypeGo.FOUR_WITH_TWO_SINGLE, groupLv);
            }
            
            return null;
        }
        
        /// <summary>
        /// 3s  *1  *1   *1+  (QQ  JJ) + (qq+QQ)  ---》JJJJ   qq QQ
        /// </summary>
        List<CardGroupGo> TryGetValid411_WildcardCount3abc(List<CardInfoGo> laiziList, List<DividedCardGo> dividedList, CardGroupGo playedCardGroup)
        {
            List<DividedCardGo> others;
            DividedCardGo dividedCardGoPair = FindDividedCardByCount(dividedList,2,out others);
            List<DividedCardGo> others2;
            DividedCardGo dividedCardGoTriple = FindDividedCardByCount(dividedList,3,out others2);
            // Runs only when FindDividedCardByCount finds neither a pair nor a triple. The loop
            // then tries each group as the base of the four.
            if (dividedCardGoPair== null && dividedCardGoTriple == null)
            {
                List<CardGroupGo> validGroup = new List<CardGroupGo>();
                int groupLv = 0;
                for (int i = 0; i < dividedList.Count; i++)
                {
                    List<CardInfoGo> cardList = new List<CardInfoGo>();

                    DividedCardGo currDividedCardGoSingle = dividedList[i];
                    // Groups with SortedNum 52 or 53 are never used as the base of the four.
                    if (currDividedCardGoSingle.SortedNum == 52 || currDividedCardGoSingle.SortedNum == 53)
                    {
                        continue;
                    }
              
                    groupLv = GetCardLvBySortedNum(currDividedCardGoSingle.SortedNum);
                    if (!IsBiggerThanPlayedCards(groupLv, playedCardGroup))
                    {
                        continue;
                    }
                    // The first three groups are added whole whatever the base is, so dividedList
                    // must hold at least three entries. The base's own card plus three wildcards
                    // make the four, and the other two groups are the attachments.
                    cardList.AddRange(dividedList[0].CardList);
                    cardList.AddRange(dividedList[1].CardList);
                    cardList.AddRange(dividedList[2].CardList);
                    
                    List<CardInfoGo> laiziList1 = CopyCardInfoGoList(laiziList);
                    laiziList1[0].WildcardNumChange2DestNum(currDividedCardGoSingle.SortedNum);
                    laiziList1[1].WildcardNumChange2DestNum(currDividedCardGoSingle.SortedNum);
                    laiziList1[2].WildcardNumChange2DestNum(currDividedCardGoSingle.SortedNum);
                    cardList.AddRange(laiziList1);
                    // One candidate is added per eligible group. For example, singles 4, 7 and 11
                    // that all beat the played group give 4444 + 7 + 11, 7777 + 4 + 11 and 11 11
                    // 11 11 + 4 + 7.
                    validGroup.Add(new CardGroupGo(cardList, CardGroupTypeGo.FOUR_WITH_TWO_SINGLE, groupLv));
                }
                if (validGroup.Count > 0)
                {
                    return validGroup;
                }
            }
            
            return null;
        }
        /// <summary>
        /// 3s  *1  *1   *1+  QQ  + (123456)  ---》QQQQ   12 34
        /// </summary>
        List<CardGroupGo>  TryGetValid411_WildcardCount3a(List<CardInfoGo> laiziList, List<DividedCardGo> dividedList, CardGroupGo playedCardGroup)
        {
            List<DividedCardGo> others = null;
            DividedCardGo dividedCardGoPair = FindDividedCardByCount(dividedList,2,out others);
            if (dividedCardGoPair!= null)
            {
                List<DividedCardGo> others2 = null;
                // The single is searched for only among the groups other than the pair; without
                // one, null is returned.
                DividedCardGo dividedCardGoSingle = FindDividedCardByCount(others,1,out others2);
                if (dividedCardGoSingle == null)
                {
                    return null;
                }
                
                List<CardGroupGo> validGroup = new List<CardGroupGo>();
                int groupLv = GetCardLvBySortedNum(dividedCardGoPair.SortedNum);
                // First candidate: two wildcards complete the pair to four and the third copies
                // the single. For example, pair 9 plus single 3 gives 9999 + 3 + 3.
                if (IsBiggerThanPlayedCards(groupLv, playedCardGroup))
                {
                    List<CardInfoGo> cardList = new List<CardInfoGo>();
                    cardList.AddRange(dividedCardGoPair.CardList);

                    List<CardInfoGo> laiziList1 = CopyCardInfoGoList(laiziList);
                    laiziList1[0].WildcardNumChange2DestNum(dividedCardGoPair.SortedNum);
                    laiziList1[1].WildcardNumChange2DestNum(dividedCardGoPair.SortedNum);
                    laiziList1[2].WildcardNumChange2DestNum(dividedCardGoSingle.SortedNum);
                    cardList.AddRange(laiziList1);
                    cardList.AddRange(dividedCardGoSingle.CardList);
                    validGroup.Add(new CardGroupGo(cardList, CardGroupTypeGo.FOUR_WITH_TWO_SINGLE, groupLv));
                }
                
                groupLv = GetCardLvBySortedNum(dividedCardGoSingle.SortedNum);
                // Second candidate: all three wildcards join the single to form the four, and the
                // pair becomes the attachments. A single with SortedNum 52 or 53 is not used as
                // the base.
                if (dividedCardGoSingle.SortedNum != 52 && dividedCardGoSingle.SortedNum != 53 && IsBiggerThanPlayedCards(groupLv, playedCardGroup))
                {
                    List<CardInfoGo> cardList = new List<CardInfoGo>();
                    cardList.AddRange(dividedCardGoPair.CardList);
                    
                    List<CardInfoGo> laiziList1 = CopyCardInfoGoList(laiziList);
                    for (int i = 0; i < laiziList1.Count; i++)
                    {
                        laiziList1[i].WildcardNumChange2DestNum(dividedCardGoSingle.SortedNum);
                    }
                    cardList.AddRange(laiziList1);
                    cardList.AddRange(dividedCardGoSingle.CardList);

                    validGroup.Add(new CardGroupGo(cardList, CardGroupTypeGo.FOUR_WITH_TWO_SINGLE, groupLv));
                }
                if (validGroup.Count > 0)
                {
                    return validGroup;
                }
            }
            
            return null;
        }
        /// <summary>
        /// 3s  *1  *1  *1   +  (QQ  qq ) --->   QQQQ Q  q
        /// </summary>
        CardGroupGo TryGetValid411_WildcardCount3b(List<CardInfoGo> laiziList, List<DividedCardGo> dividedList, CardGroupGo playedCardGroup)
        {
            List<DividedCardGo> others = null;
            DividedCardGo dividedCardGo;
            // A triple is the base; only the first wildcard joins it. The other two keep their own
            // values as the attachments, and no other group is added.
            dividedCardGo = FindDividedCardByCount(dividedList,3,out others);
            if (dividedCardGo != null)
            {
                int groupLv = GetCardLvBySortedNum(dividedCardGo.SortedNum);
                if (!IsBiggerThanPlayedCards(groupLv, playedCardGroup))
                {
                    return null;
                }
    
                List<CardInfoGo> cardList = new List<CardInfoGo>();
                cardList.AddRange(dividedCardGo.CardList);

                List<CardInfoGo> laiziList1 = CopyCardInfoGoList(laiziList);
                laiziList1[0].WildcardNumChange2DestNum(dividedCardGo.SortedNum);
                cardList.AddRange(laiziList1);
                
                return  new CardGroupGo(cardList, CardGroupTypeGo.FOUR_WITH_TWO_SINGLE, groupLv);
            }
            
            return null;
            
        }

        /// <summary>
        /// 4s  *1  *1  *1  *1   +  QQ   ----》QQQQQ Q q
        /// </summary>
        CardGroupGo TryGetValid411_WildcardCount4a(List<CardInfoGo> laiziList, List<DividedCardGo> dividedList, CardGroupGo playedCardGroup)
        {
            List<DividedCardGo> others = null;
            // Two wildcards complete the pair to four, and the other two keep their own values as
            // the attachments.
            DividedCardGo dividedCardGoPair = FindDividedCardByCount(dividedList,2,out others);
            if (dividedCardGoPair!= null)
            {
                int groupLv = GetCardLvBySortedNum(dividedCardGoPair.SortedNum);
                if (!IsBiggerThanPlayedCards(groupLv, playedCardGroup))
                {
                    return null;
                }
                
                List<CardInfoGo> cardList = new List<CardInfoGo>();
                cardList.AddRange(dividedCardGoPair.CardList);

                List<CardInfoGo> laiziList1 = CopyCardInfoGoList(laiziList);
                laiziList1[0].WildcardNumChange2DestNum(dividedCardGoPair.SortedNum);
                laiziList1[1].WildcardNumChange2DestNum(dividedCardGoPair.SortedNum);
                cardList.AddRange(laiziList1);
                return  new CardGroupGo(cardList, CardGroupTypeGo.FOUR_WITH_TWO_SINGLE, groupLv);
            }
            
            return null;
            
        }
        /// <summary>
        ///  4s  *1  *1  *1  *1   +  QQ  JJ   
        /// </summary>
        List<CardGroupGo> TryGetValid411_WildcardCount4b(List<CardInfoGo> laiziList, List<DividedCardGo> dividedList, CardGroupGo playedCardGroup)
        {
            // Works only with exactly two groups, each of which in turn becomes the base of the
            // four.
            if (dividedList.Count != 2)
            {
                return null;
            }

            DividedCardGo dividedCardGo1 = dividedList[0];
            DividedCardGo dividedCardGo2 = dividedList[1];
            List<CardGroupGo> validGroup = new List<CardGroupGo>();
            int groupLv = GetCardLvBySortedNum(dividedCardGo1.SortedNum);
            // A group with SortedNum 52 or 53 is never the base, and the level must still beat the
            // played group.
            if (dividedCardGo1.SortedNum != 52 && dividedCardGo1.SortedNum != 53 && IsBiggerThanPlayedCards(groupLv, playedCardGroup))
            {
                List<CardInfoGo> cardList = new List<CardInfoGo>();
                List<CardInfoGo> laiziList1 = CopyCardInfoGoList(laiziList);
                // Wildcards 0..2 take the base's SortedNum, and wildcard 3 keeps its own value
                // beside the other group as an attachment. For example, singles 5 and 12 give 5 +
                // three wildcard 5s + 12 + the untouched wildcard.
                for (int i = 0; i < 3; i++)
                {
                    laiziList1[i].WildcardNumChange2DestNum(dividedCardGo1.SortedNum);
                }
                cardList.AddRange(dividedCardGo1.CardList);
                cardList.AddRange(laiziList1);
                cardList.AddRange(dividedCardGo2.CardList);
                AddGroup2List(ref validGroup, new CardGroupGo(cardList, CardGroupTypeGo.FOUR_WITH_TWO_SINGLE, groupLv), false);
            }
            
             
            // The second candidate repeats the same steps with the second group as the base.
            groupLv = GetCardLvBySortedNum(dividedCardGo2.SortedNum);
            if (dividedCardGo2.SortedNum != 52 && dividedCardGo2.SortedNum != 53 && IsBiggerThanPlayedCards(groupLv, playedCardGroup))
            {
                List<CardInfoGo> cardList = new List<CardInfoGo>();
                List<CardInfoGo> laiziList1 = CopyCardInfoGoList(laiziList);
                for (int i = 0; i < 3; i++)
                {
                    laiziList1[i].WildcardNumChange2DestNum(dividedCardGo2.SortedNum);
                }
                cardList.AddRange(dividedCardGo1.CardList);
                cardList.AddRange(dividedCardGo2.CardList);
                cardList.AddRange(laiziList1);
                AddGroup2List(ref validGroup, new CardGroupGo(cardList, CardGroupTypeGo.FOUR_WITH_TWO_SINGLE, groupLv), false);
            }
        
            if (validGroup.Count > 0)
            {
                return validGroup;
            }
            
            return null;
        }
        
        /// <summary>
        /// 6s  *全是癞子
        /// </summary>
        List<CardGroupGo> TryGetValid6_TotalWild(List<CardInfoGo> laiziList, List<DividedCardGo> dividedList, CardGroupGo playedCardGroup)
        {
            // With every card a wildcard, at most one candidate is built: a four on SortedNum 13
            // with two attachments of SortedNum 1.
            List<CardGroupGo> validGroup = new  List<CardGroupGo>();
            
            
            //现包含wildcardList的所有类型，找找差出2种类型的癞子
            List<CardInfoGo> retList = new List<CardInfoGo>();
            List<int> retListType = new List<int>();
            // retListType starts with the first wildcard's SortedNum and gains at most one more
            // value, the first different one found, because the loop breaks at that point.
            retListType.Add(laiziList[0].SortedNum);

            for (int i = 0; i < laiziList.Count; i++)
            {
                if (laiziList[i].SortedNum!=retListType[0])
                {
                    retListType.Add(laiziList[i].SortedNum);
                    break;
                }
            }

            // Only wildcards with at least two distinct SortedNum values are used; if all six
            // share one value, null is returned.
            if (retListType.Count>1) 
            {
                retList = CopyCardInfoGoList(laiziList);
                // Sorting the copy ascending by SortedNum means the four smallest become 13 and
                // the two largest become 1.
                retList.Sort((CardInfoGo a, CardInfoGo b)=>
                { 
                    return a.SortedNum - b.SortedNum;
                });

                List<CardInfoGo> cardList = new List<CardInfoGo>();
                // The level is that of SortedNum 13, the same value the SortedNum-13 builder
                // targets.
                int groupLv = GetCardLvBySortedNum(13);
                if (IsBiggerThanPlayedCards(groupLv, playedCardGroup))
                {
                    retList[0].WildcardNumChange2DestNum(13);
                    retList[1].WildcardNumChange2DestNum(13);
                    retList[2].WildcardNumChange2DestNum(13);
                    retList[3].WildcardNumChange2DestNum(13);
                    retList[4].WildcardNumChange2DestNum(1);
                    retList[5].WildcardNumChange2DestNum(1);
                    cardList.AddRange(retList);

                    validGroup.Add(new CardGroupGo(cardList, CardGroupTypeGo.FOUR_WITH_TWO_SINGLE, groupLv));
                }
            }
            if (validGroup.Count > 0)
            {
                return validGroup;
            }

            return null;
        }
        
        /// <summary>
        ///*    +  大王    -----> 大王 + 大王  + 大王 + 大王 + *   + *      
        /// </summary>
        CardGroupGo TryGetValid411_Biggest(List<CardInfoGo> laiziList,List<DividedCardGo> dividedList, CardGroupGo playedCardGroup)
        {
            // Returns at once when even the level of SortedNum 13 does not beat the played group.
            int groupLv = GetCardLvBySortedNum(13);
            if (!IsBiggerThanPlayedCards(groupLv, playedCardGroup))
            {
                return null;
            }
        
            DividedCardGo dividedCardGo = null;
            // Looks for a natural group with SortedNum 13, so that its cards count toward the
            // four.
            for (int i = 0; i < dividedList.Count; i++)
            {
                DividedCardGo dividedCardGoSingle = dividedList[i];
                if (dividedCardGoSingle.SortedNum == 13)
                {
                    dividedCardGo = dividedCardGoSingle;
                    break;
                }
            }

            List<CardInfoGo> cardList = new List<CardInfoGo>();
            List<CardInfoGo> laiziList1 = CopyCardInfoGoList(laiziList);
            if (dividedCardGo != null)
            {
                // Starting at the group's Count, wildcards up to index 3 are set to 13, topping
                // the group up to four. For example, one natural 13 converts wildcards 1..3 and
                // leaves wildcard 0 and any from index 4 unchanged.
                for (int i = dividedCardGo.Count; i < 4; i++)
                {
                    laiziList1[i].WildcardNumChange2DestNum(13);
                }
            }
            else
            {
                // With no natural 13, wildcards 0..3 become 13, so at least four wildcards are
                // needed; the 4 and 5 branches that call this meet that.
                for (int i = 0; i < 4; i++)
                {
                    laiziList1[i].WildcardNumChange2DestNum(13);
                }
            }

            // Every divided group and every wildcard is added, so whatever is not part of the four
            // becomes the attachments.
            for (int i = 0; i < dividedList.Count; i++)
            {
                cardList.AddRange(dividedList[i].CardList);
            }
            cardList.AddRange(laiziList1);
      
            return  new CardGroupGo(cardList, CardGroupTypeGo.FOUR_WITH_TWO_SINGLE, groupLv);
        }
        /// <summary>
        /// *     +小王   ---》3 + 4 + 小王 +小王 + 小王 + 小王
        /// </summary>
        CardGroupGo TryGetValid411_Smallest(List<CardInfoGo> laiziList,List<DividedCardGo> dividedList, CardGroupGo playedCardGroup)
        {
            // groupLv holds a SortedNum here, not a level; with no played group the four is built
            // on SortedNum 1.
            int groupLv = 1;
            if (playedCardGroup!=null)
            {
                int dalvLv = GetCardLvBySortedNum(13);
                // A played four at the level of SortedNum 13 cannot be beaten by this builder.
                if (playedCardGroup.GroupLv == dalvLv)
                {
                    return null;
                }
                // The target is the SortedNum one level above the played group, so a played level
                // L gives GetSortedNumByCardLv(L+1). If that is 13, null is returned because
                // TryGetValid411_Biggest already builds that four.
                groupLv = GetSortedNumByCardLv(playedCardGroup.GroupLv+1);
                if (groupLv == 13)
                {
                    return null;
                }
            }
            
            // At least four wildcards are required, so that a four can be filled even without a
            // natural card of the target value.
            if (laiziList.Count>=4)
            {
                
                DividedCardGo dividedCardGo = null;
                for (int i = 0; i < dividedList.Count; i++)
                {
                    DividedCardGo dividedCardGoSingle = dividedList[i];
                    if (dividedCardGoSingle.SortedNum == groupLv)
                    {
                        dividedCardGo = dividedCardGoSingle;
                        break;
                    }
                }
            
                List<CardInfoGo> cardList = new List<CardInfoGo>();
                
                List<CardInfoGo> laiziList1 = CopyCardInfoGoList(laiziList);
                if (dividedCardGo != null)
                {
                    // As in the SortedNum-13 builder, wildcards from the natural group's Count up
                    // to index 3 take the target value, so natural plus converted cards total
                    // four.
                    for (int i = dividedCardGo.Count; i < 4; i++)
                    {
                        laiziList1[i].WildcardNumChange2DestNum(groupLv);
                    }
                }
                else
                {
                    for (int i = 0; i < 4; i++)
                    {
                        laiziList1[i].WildcardNumChange2DestNum(groupLv);
                    }
                }

                for (int i = 0; i < dividedList.Count; i++)
                {
                    cardList.AddRange(dividedList[i].CardList);
                }
                cardList.AddRange(laiziList1);
      
                // The stored level is converted back from the SortedNum in groupLv, so it matches
                // the level the target was chosen to beat.
                return  new CardGroupGo(cardList, CardGroupTypeGo.FOUR_WITH_TWO_SINGLE, GetCardLvBySortedNum(groupLv));
            }
            
            return null;
        }
        
       
    }
}
