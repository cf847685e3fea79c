/*
 * Builds voice clip names for table events from the player's gender and, for played cards, their
 * card type and values, plays each through SoundMgr and returns the name. GoFastCardHelper
 * classifies the cards; GetCardNum turns server card numbers into ranked values used both for clip
 * names and for the min, max and most-frequent searches. Events with no matching clip return null
 * and play nothing.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DDZ
{
    public class GoFastTableVoiceHelper
    {
        public enum JiaBeiType
        {
            BuJiaBei,
            JiaBei
        }

        /// <summary>
        /// Values outside the enum fall to default and return null without playing a sound.
        /// </summary>
        public static string JiaBei(int playerGender, JiaBeiType jiabeiType)
        {
            string voiceName = null;
            switch (jiabeiType)
            {
                case JiaBeiType.BuJiaBei:
                    voiceName = "table_voice_" + GenderToString(playerGender) + "_jiabei_bujiabei";
                    break;
                case JiaBeiType.JiaBei:
                    voiceName = "table_voice_" + GenderToString(playerGender) + "_jiabei_jiabei";
                    break;
                default:
                    voiceName = null;
                    break;
            }
            if (voiceName != null)
            {
                SoundMgr.Instance.PlayVoice(voiceName);
            }
            return voiceName;
        }
        /// <summary>
        /// Only one type branch can match since type holds a single value; types not handled here
        /// leave the name null, so nothing plays.
        /// </summary>
        public static string ChuPai(int playerGender, List<int> cards)
        {
            string voiceName = null;
            int type, value, typeSubtype;
            type = GoFastCardHelper.GetCardType(cards, out value, out typeSubtype);
            if (type == 1/*CardHelper.CT_SINGLE*/)
            {
                // Singles and pairs name the clip after the first card's ranked value, e.g. server
                // card 2 becomes value 3.
                int cardNum = GetCardNum(cards[0]);
                voiceName = string.Format("table_voice_{0}_card_{1}", GenderToString(playerGender), cardNum);
            }
            if (type == 2/*CardHelper.CT_COUPLE*/)
            {
				int cardNum = GetCardNum(cards[0]);
                voiceName = string.Format("table_voice_{0}_card_double_{1}", GenderToString(playerGender), cardNum);
            }
            if (type == 5/*CardHelper.CT_DOUBLE_THREE_TAKE_TWO*/)
            {
                int cardNum = FindMaxCountNum(cards);
                // Five cards of this type use one shared clip; any other count is named after the
                // most frequent value.
                if (cards.Count == 5)
                {
                    //播放 三带一对 特有的语音
                    voiceName = "table_voice_" + GenderToString(playerGender) + 
                        "_card_triple_3_with_2_single";
                }
                else
                {
                    voiceName = string.Format("table_voice_{0}_card_triple_{1}", 
                        GenderToString(playerGender), cardNum);
                }
            }
            if (type == 13/*CardHelper.CT_BOMB_CARD*/)
            {
                voiceName = "table_voice_" + GenderToString(playerGender) + "_card_bomb";
            }
           
            if (type == 6/*CardHelper.CT_SINGLE_CONTINUE*/)
            {
                int min, max;
                FindMinMaxNum(cards, out min, out max);
                // Straights ending on value 14 or 15 use fixed clips; otherwise the clip name
                // carries both ends, e.g. values 3 to 7 give "..._card_stright_3_7".
                if (max == 14)
                {
                    //播放 顶级顺子
                    voiceName = "table_voice_" + GenderToString(playerGender) +
                        "_card_stright_top";
                }
                else if (max == 15)
                {
                    //播放 魔术顺子
                    voiceName = "table_voice_" + GenderToString(playerGender) +
                        "_card_stright";
                }
                else if (UnityEngine.Random.Range(1, 100) <= 100)
                {
                    voiceName = string.Format("table_voice_{0}_card_stright_{1}_{2}",
                    GenderToString(playerGender), min, max);
                }
                else
                {
                    //播放 顺子
                    voiceName = "table_voice_" + GenderToString(playerGender) +
                        "_card_stright";
                }
            }
            if (type == 7/*CardHelper.CT_COUPLE_CONTINUE*/)
            {
                //播放 通用的  连对语音
                voiceName = "table_voice_" + GenderToString(playerGender) +
                    "_card_stright_double";
            }
            if (type == 8/*CardHelper.CT_THREE_CONTINUE*/)
            {
                voiceName = "table_voice_" + GenderToString(playerGender) +
                   "_card_plane-2";
            }

            if (voiceName != null)
            {
                SoundMgr.Instance.PlayVoice(voiceName);
            }
            return voiceName;
        }
        public static string YaoBuQi(int playerGender)
        {
            string voiceName = null;
            // Random.Range with int bounds excludes the upper bound, so the clip suffix is 1, 2 or
            // 3.
            voiceName = string.Format("table_voice_{0}_follow_yaobuqi-{1}", GenderToString(playerGender), UnityEngine.Random.Range(1, 4));
            if (voiceName != null)
            {
                SoundMgr.Instance.PlayVoice(voiceName);
            }
            return voiceName;
        }
        public static string BaoPai(int playerGender , int cardCount)
        {
            string voiceName = null;
            // Only one or two remaining cards have a clip; every other count returns null without
            // sound.
            if(cardCount < 1 || cardCount >= 3)
            {
                return voiceName;
            }

            voiceName = string.Format("table_voice_{0}_left_{1}", GenderToString(playerGender),cardCount);
            if (voiceName != null)
            {
                SoundMgr.Instance.PlayVoice(voiceName);
            }
            return voiceName;
        }
        private static string GenderToString(int playerGender)
        {
            // Any value other than Gender.Female is treated as male.
            return (playerGender == (int)Gender.Female) ? "female" : "male";
        }
        private static int GetCardNum(int serverNum)
        {
            // 处理 大小王
            if (serverNum > 51)
            {
                // Server numbers above 51 are returned unchanged and stay outside the 3 to 15
                // range used below.
                return serverNum;
            }
            // 处理 正常的牌
            // 计算  A K Q放值的转换(13去黑桃  0--12) 去花色
            int cardNum = serverNum % 13;
            // 把 A和2变大
            if (cardNum < 2)
            {
                cardNum += 13;
            }
            // 让牌值加1
            cardNum = cardNum + 1;
            return cardNum;
        }
        // 查询 数量最多的那个 牌值
        private static int FindMaxCountNum(List<int> serverNums)
        {
            // 牌值 A -2   
            int[] nums = new int[16];
            for (int i = 0; i < serverNums.Count; ++i)
            {
                int cardNum = GetCardNum(serverNums[i]);
                // Values above 15, the unchanged server numbers above 51, are not counted.
                if (cardNum <= 15)
                {
                    nums[cardNum] += 1;
                }
            }
           
            int maxNum = 0;
            int maxCount = 0;
            // 3 4 5 6 7 8 9 10 J Q K A 2
            for (int i = 3; i < nums.Length; ++i)
            { 
                // The strict comparison keeps the lower value on a tie; a list with no counted
                // cards returns 0.
                if (nums[i] > maxCount)
                {
                    maxNum = i;
                    maxCount = nums[i];
                }
            }
            return maxNum;
        }

        private static void FindMinMaxNum(List<int> serverNums , out int minNum, out int maxNum)
        {
            // Starting at 15 and 0 means an empty list returns minimum 15 and maximum 0; values
            // above 51 can raise the maximum.
            minNum = 15;
            maxNum = 0;
            for (int i = 0; i < serverNums.Count; ++i)
            {
                int cardNum = GetCardNum(serverNums[i]);
                if (cardNum > maxNum)
                {
                    maxNum = cardNum;
                }
                if (cardNum < minNum)
                {
                    minNum = cardNum;
                }
            }
        }
    }
}
