/*
 * Extends BaseNetReadPackage with a result property holding ChooseRoomData, a plain set of room,
 * table, mix and mode values.
 */
namespace DDZ.UI
{
	public class ChooseRoomDataPackage : BaseNetReadPackage
	{
		public ChooseRoomData result { get; set; }
	}
	public class ChooseRoomData
	{
		public int roomId { get; set; }
		public int innerTable { get; set; }
		public string mixId { get; set; }
		public string playMode { get; set; }
	}
}
