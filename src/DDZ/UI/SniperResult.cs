/*
 * Data holder with an integer result and count, a streamer id, and name and avatar strings.
 */
namespace DDZ.UI
{
	public class SniperResult
	{
		public int result { get; set; }

		public string name { get; set; }

		public int count { get; set; }

		public int streamerId { get; set; }

		public string avatar { get; set; }
	}
}
