/*
 * Plain data holder with no behaviour. Its startTime and endTime are strings, while streamerTime
 * is a long and delay and setPeriod are integers.
 */
namespace DDZ.UI
{
	public class EntranceInfo
	{
		public bool showIcon { get; set; }

		public string startTime { get; set; }

		public string endTime { get; set; }

		public int delay { get; set; }

		public string helpText { get; set; }

		public bool heatRank { get; set; }

		public bool isStreamer { get; set; }

		public long streamerTime { get; set; }

		public int setPeriod { get; set; }
	}
}
