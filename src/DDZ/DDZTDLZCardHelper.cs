/*
 * Reads a hand of integer card keys and reports the longest straight it holds and how many bombs
 * it holds. Both public methods first turn each key into a rank value. Keys 0–51 become key % 13 +
 * 1, with 1 and 2 lifted to 14 and 15 so they rank above 13, while keys above 51 are handled
 * apart. Cards are then grouped and counted by that rank. GetStreakList passes the sorted distinct
 * ranks to FindShunzi with growing lengths, and FindZhadanNum passes the rank counts to
 * FindZhadan. The class keeps no state, and its constants name hand types and rank values.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace DDZ
{
    public  class DDZTDLZCardHelper
    {
        #region 牌型常量
        /// <summary>
        /// Hand-type codes from 0 to 14, where 0 marks a hand that fits no type.
        /// </summary>
        public const int WRONGCARD = 0;
        public const int SINGLE_CARD = 1;
        public const int DOUBLE_CARD = 2;
        public const int THREE_CARD = 3;
        public const int THREE_ONE_CARD = 4;
        public const int THREE_TWO_CARD = 5;
        public const int BOMB_TWO_CARD = 6;
        public const int BOMB_TWO_TWO_CARD = 7;
        public const int SHUNZI_CARD = 8;
        public const int LIANDUI_CARD = 9;
        public const int AIRCRAFT_CARD = 10;
        public const int AIRCRAFT_SINGLE_CARD = 11;
        public const int AIRCRAFT_DOUBLE_CARD = 12;
        public const int BOMB_CARD = 13;
        public const int ROCKET = 14;

        /// <summary>
        /// Rank values on the scale the methods below produce: 3 to 13 for their own faces, 14 for
        /// face 1 lifted by 13, 15 for face 2 lifted by 13, and the keys 52 and 53 kept as they
        /// are.
        /// </summary>
        public const int CARDKEY3        =        3;
        public const int CARDKEY4        =        4;
        public const int CARDKEY5        =        5;
        public const int CARDKEY6        =        6;
        public const int CARDKEY7        =        7;
        public const int CARDKEY8        =        8;
        public const int CARDKEY9        =        9;
        public const int CARDKEY10       =        10;
        public const int CARDKEYJ        =        11;
        public const int CARDKEYQ        =        12;
        public const int CARDKEYk        =        13;
        public const int CARDKEYA        =        14;
        public const int CARDKEYE        =        15;
        public const int CARDKEYXW       =        52;
        public const int CARDKEYDW       =        53;
        #endregion

        #region 顺子相关
        /// <summary>
        /// 牌型分析，获取顺子
        /// </summary>
        /// <param name="allcards"></param>
        /// <returns></returns>
        public static List<int> GetStreakList(List<int> allcards)
        {
            //只存牌型花色
            Dictionary<int, List<int>> allcardsDict = new Dictionary<int, List<int>>();//所有牌的数值变花色
            //牌型数量集合
            Dictionary<int, int> cardsStat = new Dictionary<int, int>();
            // Distinct rank values, added in order of first appearance and sorted once all cards
            // are grouped.
            List<int> cardsValueList = new List<int>();
            int cardvalue = 0;//牌值
            int cardkey = 0;//实际牌值

            //可出的连续的牌庸量
            List<int> beginVolumeList = null;
            List<int> shunziTmp = null;
            int volume = 0;

            // Example: key 13 gives 13 % 13 + 1 = 1, lifted to 14; key 27 gives 2, lifted to 15;
            // key 52 stays 52. Keys above 51 skip the modulo, so they never land on a face rank.
            for (int i = 0; i < allcards.Count; i++)
            {
                cardkey = allcards[i];
                if (cardkey > 51)
                {
                    cardvalue = cardkey;
                }
                else
                {
                    cardvalue = (cardkey % 13) + 1;
                }
                if (cardvalue < 3)
                {
                    cardvalue = cardvalue + 13;
                }
                if (!allcardsDict.ContainsKey(cardvalue))
                {
                    allcardsDict.Add(cardvalue, new List<int>());
                    cardsStat.Add(cardvalue, 0);
                    cardsValueList.Add(cardvalue);

                }
                allcardsDict[cardvalue].Add(cardkey);
                cardsStat[cardvalue] += 1;
            }
            cardsValueList.Sort();

            // A straight needs five different ranks, so a hand with fewer cannot hold one.
            if (cardsValueList.Count < 5)
            {
                return null;
            }
            beginVolumeList = null;
            shunziTmp = null;
            volume = 0;

            // Tries lengths 5, 6, 7 and so on, keeping the last length that still has a run; the
            // first length with no run ends the search, because a run of n+1 ranks contains a run
            // of n. With ranks 3,4,5,6,7,9, length 5 finds a start at 3 and length 6 finds none,
            // so volume stays 5.
            for (int i = 5; i <= cardsValueList.Count; i++)
            {
                shunziTmp = FindShunzi(cardsValueList, 0, i);
                //找不到5张连续顺子，上一个顺子找到了就出否则没顺子
                if (shunziTmp == null || shunziTmp.Count == 0)
                {
                    if (beginVolumeList != null)
                    {
                        break;
                    }
                    else
                    {
                        return null;
                    }
                }
                beginVolumeList = shunziTmp;
                volume = i;
            }

            List<int> result = new List<int>();
            if (beginVolumeList != null && beginVolumeList.Count > 0)
            {
                // Builds the straight from the lowest start of the longest run, taking the first
                // key stored under each consecutive rank, so only one card per rank is used even
                // when the hand holds several of that rank.
                for (int i = 0; i < volume; i++)
                {
                    result.Add(allcardsDict[beginVolumeList[0] + i][0]);
                }
            }
            return result;
        }

        /// <summary>
        /// 查找所有顺子
        /// </summary>
        /// <param name="cardkeys"></param>
        /// <param name="cardvalue"></param>
        /// <param name="count"></param>
        /// <returns></returns>
        private static List<int> FindShunzi(List<int> cardkeys, int cardvalue, int count)
        {
            // When GetStreakList passes a start of 0, the guard below returns an empty list for
            // any count of 15 or more.
            List<int> result = new List<int>();
            //开始位置+顺子长度大于2（代表大王）
            if ((cardvalue + count - 1) >= 14)
            {
                return result;
            }

            // In a sorted list of distinct ranks, the entry count-1 places ahead equals start +
            // count - 1 only when every rank in between is present. The last test keeps the run at
            // or below 14, so rank 15 and the joker keys never join it. Matching starts come out
            // in ascending order.
            for (int i = 0; i < cardkeys.Count; i++)
            {
                if (cardkeys[i] > cardvalue && i + count - 1 < cardkeys.Count && cardkeys[i + count - 1] == (cardkeys[i] + count - 1) && (cardkeys[i] + count - 1) <= 14)
                {
                    result.Add(cardkeys[i]);
                }
            }
            return result;
        }

        /// <summary>
        /// 查找炸弹
        /// </summary>
        /// <param name="cardsStat"></param>
        /// <param name="cardvalue"></param>
        /// <returns></returns>
        private static List<int> FindZhadan(Dictionary<int, int> cardsStat, int cardvalue)
        {
            // Keeps ranks held exactly four times and above cardvalue, sorted ascending; a rank
            // held any other number of times is not returned.
            List<int> result = new List<int>();
            foreach (KeyValuePair<int, int> kv in cardsStat)
            {
                if (kv.Value == 4 && kv.Key > cardvalue)
                {
                    result.Add(kv.Key);
                }
            }
            result.Sort();
            return result;
        }

        #endregion


        #region 炸弹相关

        /// <summary>
        /// 牌型分析，获取炸弹的数量，完成
        /// </summary>
        /// <param name="allcards"></param>
        /// <returns></returns>
        public static int FindZhadanNum(List<int> allcards)
        {
   
            //只存牌型花色
            Dictionary<int, List<int>> allcardsDict = new Dictionary<int, List<int>>();//所有牌的数值变花色
            //牌型数量集合
            Dictionary<int, int> cardsStat = new Dictionary<int, int>();
            List<int> cardsValueList = new List<int>();


            bool bListPreSPcardsFlag  = false;              // 标记，包含星王
            bool bListPreDPcardsFlag = false;              // 标记，包含大王
            int iWildNum = 0;                                               // 标记，包含鬼牌
            int cardvalue = 0;//牌值

            // Cards accepted by GameCommon.IsTianWildCard and the keys 52 and 53 are only tallied;
            // every other key goes through the same rank mapping as GetStreakList.
            foreach (var item in allcards)
            {

                if (GameCommon.IsTianWildCard(item))
                {
                    iWildNum++;
                    continue;
                }
                else if (item == CARDKEYXW)
                {
                    bListPreSPcardsFlag = true;
                    continue;
                }
                else if (item == CARDKEYDW)
                {
                    bListPreDPcardsFlag = true;
                    continue;
                }
                else {
                    cardvalue = (item % 13) + 1;

                    if (cardvalue < 3)
                    {
                        cardvalue += 13;
                    }
                    if (!allcardsDict.ContainsKey(cardvalue))
                    {
                        allcardsDict.Add(cardvalue, new List<int>());
                        cardsStat.Add(cardvalue, 0);
                        cardsValueList.Add(cardvalue);

                    }
                    allcardsDict[cardvalue].Add(item);
                    cardsStat[cardvalue] += 1;
                }

            }
            cardsValueList.Sort();
            // Passing 2 admits every rank, because mapped ranks start at 3.
            int result = FindZhadan(cardsStat, 2).Count;
            // Holding both 52 and 53 counts as one more bomb.
            if (bListPreSPcardsFlag && bListPreDPcardsFlag)
            {
                result += 1;
            }

            // Exactly four wild cards count as one more bomb; three or five add nothing.
            if (iWildNum == 4)
            {
                result += 1;
            }


            return result;
        }

        /// <summary>
        /// 牌型分析，获取炸弹
        /// 暂时不用
        /// </summary>
        /// <param name="allcards"></param>
        /// <returns></returns>
        public static List<int> FindZhadanList(List<int> allcards)
        {
            // Returns a new empty list whatever the input.
            return new List<int>();
        }

        #endregion
    }


}
