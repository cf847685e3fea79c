/*
 * Types three replies. The main result holds an anchor flag, a lucky bag count, basic profile
 * data, sheepfold stats and a list of activity type and state pairs. The select-or-not result
 * holds a type, a code and tips. The news result holds a list of entries with type, link, message
 * and time. VillageOfAnchorNewsResult keeps its list in a public field, while the other classes
 * use properties.
 */
using System.Collections.Generic;

namespace DDZ
{
	public class VillageOfAnchorMainPackage : BaseNetReadPackage
    {
        public VillageOfAnchorMainResult result { get; set; }
    }
	
	public class VillageOfAnchorMainResult {
		public bool isAnchor { get; set; }
		public int luckyBag { get; set; }
		public VillageOfAnchorMainBaseData basic { get; set; }
		public VillageOfAnchorMainSheepData sheepfold { get; set; }
		public List<VillageOfAnchorMainActiveData> activity { get; set; }
	}

	public class VillageOfAnchorMainBaseData {
		public int id { get; set; }
		public string icon { get; set; }
		public string name { get; set; }
		/// <summary>
		/// fans, prosperity and worth are longs, while the other counts in these classes are ints.
		/// </summary>
		public long fans { get; set; }
		public long prosperity { get; set; }
		public bool haveJoined { get; set; }
		public string animalType { get; set; }
	}

	public class VillageOfAnchorMainSheepData {
		public int feedCount { get; set; }
		public int lotteryCount { get; set; }
		public int remainLottery { get; set; }
		public int sheepCount { get; set; }
		public long worth { get; set; }
	}

	public class VillageOfAnchorMainActiveData {
		public string type { get; set; }
		public int state { get; set; }
	}
	
	public class VillageOfAnchorSelectOrNotPackage : BaseNetReadPackage
    {
        public VillageOfAnchorSelectOrNotResult result { get; set; }
    }
	
	public class VillageOfAnchorSelectOrNotResult {
		public int type { get; set; }
		public int code { get; set; }
		public string tips { get; set; }
	}
	
	public class VillageOfAnchorNewsPackage : BaseNetReadPackage
    {
        public VillageOfAnchorNewsResult result { get; set; }
    }
	
	public class VillageOfAnchorNewsResult
	{
		public List<VillageOfAnchorNewData> news;
	}

	public class VillageOfAnchorNewData
	{
		public string type { get; set; }
		public string link { get; set; }
		public string msg { get; set; }
		/// <summary>
		/// Held as a plain int, so any conversion to a date is left to the caller.
		/// </summary>
		public int time { get; set; }
	}
}
