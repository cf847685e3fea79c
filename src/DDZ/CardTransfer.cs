/*
 * Holds lookup tables for the hand patterns used in tests. CARD_SCORE_MAP ranks the card names
 * from "3"=1 up to "JOKER"=15, and the two lists name the ranks that may appear in a straight.
 */
using System.Collections.Generic;
using UnityEngine;

namespace DDZ
{
    public class CardTransfer
    {
        public static bool _DEBUG = true;
        /* 对测试用例中的牌型做转换 */
        public static Dictionary<string, int> CARD_SCORE_MAP { get; } = new Dictionary<string, int>(){
          // 3    4    5    6    7    8    9   10    J    Q    K    A    2  joker  JOKER
          {"3", 1}, {"4", 2}, {"5", 3}, {"6", 4}, {"7", 5}, {"8", 6}, {"9", 7}, {"10", 8}, {"J", 9}, {"Q", 10}, {"K", 11}, {"A", 12}, {"2", 13}, {"joker", 14}, {"JOKER", 15}
        };
        public static List<string> STREAKABLE = new List<string>() { "3", "4", "5", "6", "7", "8", "9", "10", "J", "Q", "K", "A" };//没有2
        /// <summary>
        /// This list starts at 6, so ranks 3–5 are left out.
        /// </summary>
        public static List<string> STREAKABLE_RAPID_LAIZI = new List<string>() { "6", "7", "8", "9", "10", "J", "Q", "K", "A" }; //没有2和大小王

    }
}
