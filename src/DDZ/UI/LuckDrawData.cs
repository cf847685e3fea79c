/*
 * LuckDrawInfo and LuckDrawResult both carry remainTicket and a lotteryHistory list of
 * LuckDrawHistory, each being a time string with a winners list. The result type adds resultId and
 * resultName string lists.
 */
using System.Collections.Generic;

namespace DDZ.UI
{
	public class LuckDrawHistory
	{
		public string time { get; set; }

		public List<string> winners;
	}

	public class LuckDrawInfo
	{
		public int lotteryPeriod { get; set; }

		public int remainTicket { get; set; }

		public List<HotAwardItem> bundleInfo;

		public List<LuckDrawHistory> lotteryHistory;
	}

	public class LuckDrawResult
	{
		public int remainTicket { get; set; }

		public List<string> resultId;

		public List<string> resultName;

		public List<LuckDrawHistory> lotteryHistory;
	}
}
