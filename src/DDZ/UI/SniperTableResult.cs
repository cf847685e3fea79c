/*
 * Data holder pairing an isSniping flag with an integer streamerId.
 */
namespace DDZ.UI
{
	public class SniperTableResult
	{
		public bool isSniping { get; set; }

		public int streamerId { get; set; }
	}
}
