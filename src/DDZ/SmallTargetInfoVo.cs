/*
 * Adds a room id and a mix id to the fields of BaseSendActionVo.
 */
namespace DDZ
{
	public class SmallTargetInfoVo : BaseSendActionVo
	{
		public int roomId { get; set; }

		public string mixId { get; set; }
	}
	
}
