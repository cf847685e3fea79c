/*
 * StatesItem holds a wide mix of public counters, limits, red-dot ints and timers.
 * DecorationRedInfo entries list kind ids and a count for each tab. All members are plain public
 * fields, not properties. The two strings start empty, while both lists and the kindIds array
 * start null.
 */
using System.Collections.Generic;

namespace DDZ
{
	public class StatesItem
    {
        public int count;
        public int totalTimes;
        public int totalCount;
        public int chipCount;
        public int diamondCount;
        public int specialCount;
        public int chipLimit;
        public int diamondLimit;
        public int specialLimit;
        /// <summary>
        /// The @ prefix lets the C# keyword switch serve as a field name.
        /// </summary>
        public int @switch;
        public string key = "";
        public int countDown;
        public string createTimeStr = "";
        public int level;
        public int totalFreeTimes;
        public int chatRed;
        public int exchangeRed;
        public int treasureRed;
        public int giftRed;
        public int taskRed;
        public int end;
        public int hallPop;
        public int showSeconds;
        public int hideSeconds;
        public List<int> tabRedPoint;
        public int isNew;
        public List<DecorationRedInfo> info;
    }

    public class DecorationRedInfo
    {
        public int tabId;
        public int[] kindIds;
        public int count;
    }
}
