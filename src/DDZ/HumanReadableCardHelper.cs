using System.Collections.Generic;

namespace DDZ
{
    /// <summary>
    /// Server card numbers to the readable names the prompt AI works with ("3" ... "A", "2",
    /// "joker", "JOKER"). Wild cards read as the rank they carry.
    /// </summary>
    public class HumanReadableCardHelper
    {
        static readonly string[] RANKS = { "A", "2", "3", "4", "5", "6", "7", "8", "9", "10", "J", "Q", "K" };

        public static string readableOne(int card)
        {
            if (card == 52)
            {
                return "joker";
            }
            if (card == 53)
            {
                return "JOKER";
            }
            // 癞子 54-66、天癞子 69-81 按其所代表的点数读
            if (card >= 69)
            {
                card -= 69;
            }
            else if (card >= 54)
            {
                card -= 54;
            }
            return RANKS[card % 13];
        }

        public static List<string> readableList(List<int> cards)
        {
            List<string> result = new List<string>();
            foreach (int card in cards)
            {
                result.Add(readableOne(card));
            }
            return result;
        }
    }
}
