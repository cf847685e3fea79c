/*
 * Maps Egg server card values to a SORTNUM rank, a suit and a JiPai flag, which marks cards whose
 * rank matches the round's fengRenPeiNum. Static helpers convert between server values, ranks and
 * the values sent for a FengRenPei choice. Everything works in blocks of 13, with SORTNUM_A acting
 * as both divisor and modulus. EggCardGroup and EggCardTongHuaShunGroup only hold what they are
 * given.
 */
using UnityEngine;
using System.Collections.Generic;

namespace DDZ
{
    public class EggCardInfo
    {
        public const int SORTNUM_DAWANG = (2 + 14);     //大王
        public const int SORTNUM_XIAOWANG = (2 + 13);   //小王
        public const int SORTNUM_JIPAI = 14;                //**基牌** 混合牌及癞子牌
        /// <summary>
        /// SORTNUM_A is 13 and doubles as the modulus. Multiples of 13 rank as A and other values
        /// rank as value % 13, so 1 maps to SORTNUM_2 and 12 maps to SORTNUM_K.
        /// </summary>
        public const int SORTNUM_A = (2 + 11);                  //A
        public const int SORTNUM_K = (2 + 10);                  //K
        public const int SORTNUM_Q = (2 + 9);                   //Q
        public const int SORTNUM_J = (2 + 8);                   //J
        public const int SORTNUM_10 = (2 + 7);                  //10
        public const int SORTNUM_9 = (2 + 6);                   //9
        public const int SORTNUM_8 = (2 + 5);                   //8
        public const int SORTNUM_7 = (2 + 4);                   //7
        public const int SORTNUM_6 = (2 + 3);                   //6
        public const int SORTNUM_5 = (2 + 2);                   //5
        public const int SORTNUM_4 = (2 + 1);                   //4
        public const int SORTNUM_3 = 2;                 //3
        public const int SORTNUM_2 = 1;                 //2

        public const int COLOR_FANG = 0;
        public const int COLOR_MEI = 1;
        public const int COLOR_HONG = 2;
        public const int COLOR_HEI = 3;

        private int _serverNum;           //服务端传来的牌值，由需要可重复
        private int _colour;           //花色
        private int _sortedNum;           //牌的精确点数 癞子牌为SORTNUM_JIPAI
        private bool _isJiPai;              //是否为癞子牌

        private bool _isFengRenPei;

        private int _originalSortedNum;     //牌的原始的点数比如A是A

        private bool _isFromFengRenPei;       //是否来自风人配

        /// <param name="serverNum">服务端传入的serverNum</param>
        /// <param name="fengRenPeiNum">这把风人配服务端传来的风人配牌值</param>
        public EggCardInfo(int serverNum, int fengRenPeiNum, bool isFromFengRenPei = false)
        {
            // Every derived field below comes from the fixed value. Only at the end, for
            // FengRenPei cards, is ServerNum replaced by the raw input plus 54. For example, raw
            // 60 becomes 114, while rank and colour still come from 32.
            _serverNum = GetFixedServerNum(serverNum);
            _isJiPai = GetIsJiPaiByServerNum(_serverNum, fengRenPeiNum);
            _sortedNum = GetSortedNumByServerNum(_serverNum, fengRenPeiNum);
            // Gives colour 0 to 3 for values 0-51, and 4 for 52 and 53.
            _colour = _serverNum / SORTNUM_A;
            // IsFengRenPei needs both JiPai and COLOR_HONG, so only one suit of the JiPai rank
            // carries it.
            _isFengRenPei = _isJiPai && _colour == EggCardInfo.COLOR_HONG;   //癞子牌且为红桃
            _originalSortedNum = GetOriginalSortedNumByServerNum(_serverNum);
            _isFromFengRenPei = isFromFengRenPei;
            if (isFromFengRenPei)
            {
                _serverNum = serverNum + 54;
            }
        }
        public  int ServerNum
        {
            get { return _serverNum; }
        }

        public int Colour
        {
            get { return _colour; }
        }

        public int SortedNum
        {
            get { return _sortedNum; }
        }

        public bool IsFengRenPei
        {
            get { return _isFengRenPei; }
        }

        public int OriginalSortedNum
        {
            get { return _originalSortedNum; }
        }

        public bool IsFromFengRenPei
        {
            get { return _isFromFengRenPei; }
        }
        public static int GetFixedServerNum(int serverNum)
        {
            // Values 54-66 fold down to 26-38, the COLOR_HONG block. For example, 54 becomes 26,
            // which ranks as A.
            if (serverNum > 53 && serverNum < 67)
            {
                return serverNum - 28;
            }
            return serverNum;
        }

        public static int GetFenRenPeiSendServerNum(int fengRenPeiNum, int changeToSortNum = -1)
        {
            // A positive changeToSortNum is encoded as 54 + rank, with A as 54 itself, and
            // GetFixedServerNum undoes this. For example, K (12) gives 66, which folds to 38, and
            // 38 % 13 = 12.
            if (changeToSortNum > 0)
            {
                if(changeToSortNum == EggCardInfo.SORTNUM_A)
                {
                    return 54;
                }
                return changeToSortNum + 54;
            }
            return fengRenPeiNum + 28;
        }

        public static int GetSortedNumByServerNum(int serverNum, int fengRenPeiNum)
        {
            // Jokers are tested first and JiPai next, so a JiPai card reports SORTNUM_JIPAI
            // instead of its rank. OriginalSortedNum keeps that rank.
            if (serverNum == 52)
            {
                return EggCardInfo.SORTNUM_XIAOWANG;
            }
            if (serverNum == 53)
            {
                return EggCardInfo.SORTNUM_DAWANG;
            }
            if (EggCardInfo.GetIsJiPaiByServerNum(serverNum, fengRenPeiNum))
            {
                return EggCardInfo.SORTNUM_JIPAI;
            }
            if (serverNum % SORTNUM_A == 0)
            {
                return EggCardInfo.SORTNUM_A;
            }
            return serverNum % SORTNUM_A;
        }

        private static int GetOriginalSortedNumByServerNum(int serverNum)
        {
            if (serverNum == 52)
            {
                return EggCardInfo.SORTNUM_XIAOWANG;
            }
            if (serverNum == 53)
            {
                return EggCardInfo.SORTNUM_DAWANG;
            }
            if (serverNum % SORTNUM_A == 0)
            {
                return EggCardInfo.SORTNUM_A;
            }
            return serverNum % SORTNUM_A;
        }

        public static int GetContainLaiziOriginalSortNum(int serverNum)
        {
            serverNum = GetFixedServerNum(serverNum);
            return GetOriginalSortedNumByServerNum(serverNum);
        }

        public static bool GetIsJiPaiByServerNum(int serverNum, int fengRenPeiNum)
        {
            // Values above 51 are never JiPai. The others match when their rank modulo 13 equals
            // that of fengRenPeiNum, so all four suits of that rank qualify.
            if (serverNum > 51)
            {
                return false;
            }
            return (serverNum % EggCardInfo.SORTNUM_A == fengRenPeiNum % EggCardInfo.SORTNUM_A);
        }

        public static bool GetIsPureJiPaiByServerNum(int serverNum, int fengRenPeiNum)
        {
            if (serverNum > 51)
            {
                return false;
            }
            // Uses the same rank test but leaves out the exact fengRenPeiNum card, so only three
            // suits qualify when fengRenPeiNum lies in 0-51.
            return (serverNum % EggCardInfo.SORTNUM_A == fengRenPeiNum % EggCardInfo.SORTNUM_A && serverNum != fengRenPeiNum);
        }

        public static int GetFengRenPeiOriginalSortNum(int fengRenPeiNum)
        {
            if (fengRenPeiNum % EggCardInfo.SORTNUM_A == 0)
            {
                return EggCardInfo.SORTNUM_A;
            }
            return fengRenPeiNum % EggCardInfo.SORTNUM_A;
        }

        public static int GetCardColor(int serverNum)
        {
            // Does the same division as the constructor's Colour but skips GetFixedServerNum.
            return serverNum / EggCardInfo.SORTNUM_A;
        }

        public static int GetOneTempServerNumBySortNum(int sortNum)
        {
            // Returns a colour-0 value whose modulo rank equals sortNum. A gives 0 and ranks 1-12
            // return themselves, while JiPai and both jokers give -1.
            if (sortNum == EggCardInfo.SORTNUM_JIPAI || sortNum == EggCardInfo.SORTNUM_DAWANG || sortNum == EggCardInfo.SORTNUM_XIAOWANG)
            {
                return -1;   //鸡牌及大小王返回-1作为临时服务端牌值
            }
            if (sortNum == SORTNUM_A)
            {
                return 0;
            }
            return sortNum;
        }
    }


    public class EggCardGroup
    {
        private List<EggCardInfo> _cardList;       //牌组中的牌
        private CardGroupType _groupType;           //牌组类型
        private int _groupSortNum;          //牌组等级

        public List<EggCardInfo> CardList
        {
            get { return _cardList; }
        }

        public CardGroupType GroupType
        {
            get { return _groupType; }
        }

        public int GroupSortNum
        {
            get { return _groupSortNum; }
        }

        /// <summary>
        /// 牌组构造方法
        /// </summary>
        /// <param name="cardList">牌列表</param>
        /// <param name="groupType">牌组类型</param>
        public EggCardGroup(List<EggCardInfo> cardList, CardGroupType groupType, int groupSortNum)
        {
            // Stores the caller's list reference as given, so later changes to that list show in
            // CardList.
            _cardList = cardList;
            _groupType = groupType;
            _groupSortNum = groupSortNum;
        }

    }

    public class EggCardTongHuaShunGroup
    {
        private int _sortNum;
        private List<int> _cardsServerNumList;

        public int SortNum
        {
            get { return _sortNum; }
        }

        public List<int> CardsServerNumList
        {
            get { return _cardsServerNumList; }
        }

        public EggCardTongHuaShunGroup(List<int> serverNums, int sortNum)
        {
            // Stores the caller's list reference directly, as EggCardGroup does.
            _cardsServerNumList = serverNums;
            _sortNum = sortNum;
        }
    }
}
