/*
 * Extends BaseSendActionVo with one long timestamp property and adds no behaviour.
 */
namespace DDZ.UI
{
	public class SetTimeRequestVo : BaseSendActionVo
	{
		public long timestamp { get; set; }
	}
}
