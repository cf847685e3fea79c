/*
 * Plain data holder with name and item id strings, a long chip amount and an integer leftCount.
 */
namespace DDZ.UI
{
	public class EnterRoomTickets
	{
		public string name { get; set; }

		public string itemId { get; set; }

		public long chip { get; set; }

		public int leftCount { get; set; }
	}
}
