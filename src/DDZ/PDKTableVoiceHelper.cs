/*
 * Picks and immediately plays voice clips for one card game's table events: raising or not,
 * playing cards, passing, and having few cards left. Each public method builds a clip name from
 * "table_voice_", a gender word from GenderToString and an event suffix. It hands that name to
 * SoundMgr.Instance.PlayVoice when the name is not null, then returns it. ChuPai asks
 * PDKCardHelper.GetCardType for the play's type code, then uses GetCardNum, FindMaxCountNum and
 * FindMinMaxNum to turn server card numbers into ranks for the name. All members are static and
 * share no state, so calls can come in any order.
 */
using System.Collections.Generic;
using UnityEngine;

namespace DDZ
{
    public class PDKTableVoiceHelper
    {
        /// <summary>
        /// Only these two members have clip names. Any other value cast to this enum reaches the
        /// default branch, so nothing plays and null is returned.
        /// </summary>
        public enum JiaBeiType
        {
            BuJiaBei,
            JiaBei,
        }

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
                default: voiceName = null; break;

            }
            if (voiceName != null)
            {
                SoundMgr.Instance.PlayVoice(voiceName);
            }

            return voiceName;
        }


        public static string ChuPai(int playerGender, List<int> cards)
        {
            string voiceName = null;
            int cardTypeWeight, cardTypeValue;
            // Only the returned type code selects a branch below. Each if tests a different code,
            // so at most one sets the name. A code outside 1 to 7 leaves voiceName null, so
            // nothing is played.
            int cardType = PDKCardHelper.GetCardType(cards, out cardTypeWeight, out cardTypeValue);
            if (cardType == 1)
            {
                // Single and pair clips take the rank of the first card, so cards must hold at
                // least one entry. For example, server number 15 gives 15 % 13 = 2, which is rank
                // 3, so the name ends in _card_3.
                int c1Num = GetCardNum(cards[0]);
                voiceName = string.Format("table_voice_{0}_card_{1}", GenderToString(playerGender), c1Num);
            }
            if (cardType == 2)
            {
                int c1Num = GetCardNum(cards[0]);
                voiceName = string.Format("table_voice_{0}_card_double_{1}", GenderToString(playerGender), c1Num);
            }
            if (cardType == 3)
            {
                int triNum = FindMaxCountNum(cards);
                // A five-card triple gets one fixed clip whatever its rank. Any other size names
                // the most frequent rank, e.g. 9,9,9 gives ..._card_triple_9.
                if (cards.Count == 5)//三带二
                {
                    voiceName = "table_voice_" + GenderToString(playerGender) + "_card_triple_3_with_2_single";
                }
                else
                {
                    voiceName = string.Format("table_voice_{0}_card_triple_{1}", GenderToString(playerGender), triNum);
                }

            }
            if (cardType == 7)
            {
                voiceName = "table_voice_" + GenderToString(playerGender) + "_card_bomb";
            }
            if (cardType == 4)
            {
                // Ranks from GetCardNum run 3 to 15. A top of 14 picks the top-straight clip and a
                // top of 15 the generic clip. Otherwise the clip names both ends, e.g. 5 to 9
                // gives ..._card_stright_5_9.
                FindMinMaxNum(cards, out int min, out int max);
                if (max == 14)
                {
                    voiceName = "table_voice_" + GenderToString(playerGender) + "_card_stright_top";
                }
                else if (max == 15)
                {
                    voiceName = "table_voice_" + GenderToString(playerGender) + "_card_stright";
                }
                else if (Random.Range(1, 100) <= 100)
                {
                    voiceName = string.Format("table_voice_{0}_card_stright_{1}_{2}", GenderToString(playerGender), min, max);
                }
                else
                {
                    voiceName = "table_voice_" + GenderToString(playerGender) + "_card_stright";
                }
            }
            if (cardType == 5)
            {
                voiceName = "table_voice_" + GenderToString(playerGender) + "_card_stright_double";
            }
            if (cardType == 6)
            {
                voiceName = "table_voice_" + GenderToString(playerGender) + "_card_plane-2";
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
            // Unity's integer Random.Range excludes its upper bound, so the variant is 1, 2 or 3.
            voiceName = string.Format("table_voice_{0}_follow_yaobuqi-{1}", GenderToString(playerGender), Random.Range(1, 4));

            if (voiceName != null)
            {
                SoundMgr.Instance.PlayVoice(voiceName);
            }

            return voiceName;
        }

        public static string BaoPai(int playerGender, int cardCount)
        {
            string voiceName = null;

            // Only one or two cards left produce a warning. Zero, negatives and three or more
            // return null without playing anything.
            if (cardCount < 1 || cardCount >= 3)
            {
                return voiceName;
            }
            voiceName = string.Format("table_voice_{0}_left_{1}", GenderToString(playerGender), cardCount);

            if (voiceName != null)
            {
                SoundMgr.Instance.PlayVoice(voiceName);
            }

            return voiceName;
        }

        private static string GenderToString(int playerGender)
        {
            // Gender code 1 maps to the female clip set; every other value, including 0, maps to
            // male.
            return playerGender == 1 ? "female" : "male";
        }

        /// <summary>
        /// Turns a server card number into a rank from 3 to 15 using its remainder by 13.
        /// Remainders 2 to 12 become 3 to 13, remainder 0 becomes 14 and remainder 1 becomes 15.
        /// For example, 13 gives remainder 0, plus 13 is 13, plus 1 is 14. Numbers above 51 are
        /// returned unchanged.
        /// </summary>
        private static int GetCardNum(int serverNum)
        {
            if (serverNum > 51)
            {
                return serverNum;
            }
            int cardNum = serverNum % 13;
            if (cardNum < 2)
            {
                cardNum += 13;
            }
            cardNum += 1;
            return cardNum;
        }

        private static int FindMaxCountNum(List<int> serverNums)
        {
            // Indexed by rank, so 16 slots cover ranks up to 15. Numbers above 51 come back
            // unreduced and are skipped by the check below.
            int[] countArry = new int[16];
            for (int i = 0; i < serverNums.Count; i++)
            {
                int cardNum = GetCardNum(serverNums[i]);
                if (cardNum <= 15)
                    ++countArry[cardNum];
            }
            int maxCountNum = 0;
            int maxCount = 0;
            // Scanning upward with a strict comparison keeps the lowest rank on a tie. An empty
            // list returns 0.
            for (int i = 3; i < countArry.Length; i++)
            {
                if (countArry[i] > maxCount)
                {
                    maxCountNum = i;
                    maxCount = countArry[i];
                }
            }
            return maxCountNum;
        }

        private static void FindMinMaxNum(List<int> serverNums, out int minNum, out int maxNum)
        {
            // Starts from opposite extremes so the first card replaces both. An empty list leaves
            // min at 15 and max at 0.
            minNum = 15;
            maxNum = 0;

            for (int i = 0; i < serverNums.Count; i++)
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
