/*
 * HotInfo gathers a current period, a flag, help text and three lists: bundleInfo of HotAwardItem,
 * periodList of strings and redPointPeriod of integers. The lists are public fields that stay null
 * until assigned.
 */
using System.Collections.Generic;

namespace DDZ.UI
{
	public class HotAwardItem
	{
		public string itemId { get; set; }

		public int count { get; set; }

		public string name { get; set; }

		public string desc { get; set; }

		public string pic { get; set; }

		public string pic_yuan { get; set; }
	}

	public class HotInfo
	{
		public int currentPeriod { get; set; }

		public bool isStreamer { get; set; }

		public List<HotAwardItem> bundleInfo;

		public List<string> periodList;

		public string helpText { get; set; }

		public List<int> redPointPeriod;
	}
}
