/*
 * Holds the GoFast main list: GoFastMainResult holds a list of GoFastMode entries, each with a
 * room id, type, tips, how-to-play resource strings, an entry condition, a minimum chip count and
 * a bubble text.
 */
using System.Collections.Generic;


namespace DDZ
{
    public class GoFastMainPackage : BaseNetReadPackage
    {
        public GoFastMainResult result;


    }
    public class GoFastMainResult
    {
        /// <summary>
        /// May be null or empty; check before iterating.
        /// </summary>
        public List<GoFastMode> modeList { get; set; }
    }
    public class GoFastMode
    {
        public int roomId { get; set; }
        public string roomType { get; set; }
        public string roomTips { get; set; }
        public List<string> howToPlayResList { get; set; }
        public string enterCondition { get; set; }
        /// <summary>
        /// long, matching the chip counts used in the other GoFast replies.
        /// </summary>
        public long minChip { get; set; }
        public string bubble { get; set; }
    }
}
