/*
 * Offline test harness for the laizi follow prompt AI. PrintRecommondedCards reads each line of a
 * fixed input file and parses its card groups with GetServerCards. It passes them to
 * GetRecommendedCards, writes the readable recommendations with WriteToFile, and records the
 * elapsed milliseconds with RecordTime. The harness runs alone and shares no state with game code.
 */
using System;
using System.Collections.Generic;

using System.IO;
using System.Text;

namespace DDZ
{
    public class CardTipsTestByServerNumLaiziFollow
    {

        private const string outputPath = "/Users/devuser/Documents/cardTipTest/unityOutputLaiziFollow.txt";

        private const string inputPath = "/Users/devuser/Documents/cardTipTest/iutput_follow_laizi.txt";

        private const string timeOutputPath = "/Users/devuser/Documents/cardTipTest/timeSpendLaiziFollow.txt";

        /// <summary>
        /// Maps card labels to indices 0 to 12 from A through K. The jokers reuse 0 and 1, the same
        /// values as A and 2.
        /// </summary>
        private static Dictionary<string, int> _REVERSE_MAP = new Dictionary<string, int>()
    {
        { "A",0 },
        { "2",1 },
        { "3",2 },
        { "4",3 },
        { "5",4},
        { "6",5 },
        { "7",6 },
        { "8",7 },
        { "9",8 },
        { "10",9 },
        { "J",10 },
        { "Q",11 },
        { "K",12 },
        { "joker",0 },
        { "JOKER",1 }
    };

        /// <summary>
        /// The AI takes topCards before myCards, so the order is swapped relative to this method's
        /// parameters. Each returned int list is turned into labels by the AI's own
        /// _transToReadableCards.
        /// </summary>
        public static List<List<string>> GetRecommendedCards(List<int> myCards, List<int> topCards, List<int> laiziCards)
        {
            DizhuPromptAI_LaiziFollow_V1 aiLaiziFollow = new DizhuPromptAI_LaiziFollow_V1();

            List<List<int>> recommendedReadableCards = aiLaiziFollow.AI_promptCards_Test(topCards, myCards, laiziCards, 0, 1);

            List<List<string>> recmdRealCardList = new List<List<string>>();

            foreach (List<int> recCards in recommendedReadableCards)
            {
                List<string> recReadCards = aiLaiziFollow._transToReadableCards(recCards);

                recmdRealCardList.Add(recReadCards);
            }

            return recmdRealCardList;
        }

        public static void RecordTime(StreamWriter timeWriter, double timeInterval)
        {
            timeWriter.WriteLine(timeInterval);
        }

        /// <summary>
        /// For groupCount 2 with recommendations [["3","3"],["4","4"]], this writes
        /// "---------------2----------------", then "3,3", then "4,4". With no recommendations,
        /// "99999" follows the separator instead.
        /// </summary>
        public static void WriteToFile(StreamWriter fsWriter, List<List<string>> recCards, int groupCount)
        {
            fsWriter.WriteLine("---------------" + groupCount.ToString() + "----------------");

            if (recCards.Count == 0)
            {
                StringBuilder sb = new StringBuilder();
                sb.Append("99999");
                fsWriter.WriteLine(sb);
            }

            for (int i = 0; i < recCards.Count; i++)
            {
                StringBuilder stringBuilder = new StringBuilder();

                for (int j = 0; j < recCards[i].Count; j++)
                {
                    if (j != 0)
                    {
                        stringBuilder.Append(",");
                    }
                    stringBuilder.Append(recCards[i][j]);
                }

                fsWriter.WriteLine(stringBuilder);
            }
        }

        /// <summary>
        /// Splits on commas and parses each token, so "3,15" becomes [3,15]. An empty or
        /// non-numeric token, including an empty line part, throws FormatException.
        /// </summary>
        public static List<int> GetServerCards(string lineStr)
        {
            List<int> MyCards = new List<int>();

            List<string> strs2 = new List<string>(lineStr.Split(','));

            for (int i = 0; i < strs2.Count; i++)
            {
                MyCards.Add(int.Parse(strs2[i]));
            }

            return MyCards;
        }

        /// <summary>
        /// Looks up two tables. serverNum (0 to 53) indexes the 54-entry array to get a rank from 0
        /// to 14, and that rank picks the label. For example, 0 gives 11 and then "A", 2 gives 0
        /// and then "3", and 53 gives 14 and then "W". Values outside 0 to 53 throw
        /// IndexOutOfRangeException.
        /// </summary>
        public static string ConvertServerCardToReadable(int serverNum)
        {
            int[] array_cardPointConvert = new int[]
            {
                11, 12, 0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 13, 14
            };


            return new string[]
            {
                "3",
                "4",
                "5",
                "6",
                "7",
                "8",
                "9",
                "10",
                "J",
                "Q",
                "K",
                "A",
                "2",
                "w",
                "W"
            }[array_cardPointConvert[serverNum]];
        }

        /// <summary>
        /// Each input line must have at least three '-'-separated parts: top cards, own cards and a
        /// third list that is passed as the laizi cards. Fewer parts throw
        /// IndexOutOfRangeException.
        /// </summary>
        public static void PrintRecommondedCards()
        {
            using (FileStream fileStream = new FileStream(inputPath, FileMode.Open))
            {
                int groupCount = 0;

                StreamReader streamReader = new StreamReader(fileStream);
                StreamWriter fsWriter = new StreamWriter(outputPath);

                StreamWriter timeWriter = new StreamWriter(timeOutputPath);

                String line;

                while ((line = streamReader.ReadLine()) != null)
                {
                    // groupCount starts at 1 for the first line and is the number printed in each
                    // separator.
                    groupCount++;

                    string[] strs = line.Split('-');

                    string topCards = strs[0];
                    string myCards = strs[1];
                    string lastCardPnt = strs[2];

                    // The timing covers parsing, the AI call and the label conversion, but not the
                    // file writes.
                    DateTime t1 = DateTime.Now;

                    List<List<string>> recommondedCards =
                        GetRecommendedCards(GetServerCards(myCards), GetServerCards(topCards), GetServerCards(lastCardPnt));

                    double timeSpent = (DateTime.Now - t1).TotalMilliseconds;

                    RecordTime(timeWriter, timeSpent);
                    WriteToFile(fsWriter, recommondedCards, groupCount);
                }

                // Closing the writers flushes their buffered output to the two result files.
                fileStream.Close();
                fsWriter.Close();
                timeWriter.Close();
            }
        }
    }
}
