/*
 * Data holder with three status flags and an integer streamerId.
 */
namespace DDZ.UI
{
	public class SniperStatusData
	{
		public bool snipingFlag { get; set; }
		public bool isOnline { get; set; }
		public bool isInPeriod { get; set; }
		public int streamerId { get; set; }
	}
}
