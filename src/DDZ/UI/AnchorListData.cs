/*
 * AnchorListData pairs an isStreamer flag with a list of AnchorItem entries. Each entry holds ids,
 * display strings, long chip, coin and time values, and status flags, and has no behaviour.
 */
using System.Collections.Generic;

namespace DDZ.UI
{
	public class AnchorItem
	{
		public int sortId { get; set; }

		public int streamerId { get; set; }

		public string name { get; set; }

		public string avatar { get; set; }

		public string streamerImage { get; set; }

		public long lostChip { get; set; }

		public string lastRoom { get; set; }

		public bool snipingFlag { get; set; }

		public bool isOnline { get; set; }

		public bool isInPeriod { get; set; }

		public long minCoin { get; set; }

		public long maxCoin { get; set; }

		public long startTime { get; set; }

		public long endTime { get; set; }

		public string playMode { get; set; }
	}

	public class AnchorListData
	{
		public bool isStreamer { get; set; }

		/// <summary>
		/// A public field, unlike the properties around it, and null until assigned.
		/// </summary>
		public List<AnchorItem> streamerList;
	}
}
