/*
 * Extends BaseSendActionVo with one integer streamerId property and adds no behaviour.
 */
namespace DDZ.UI
{
	public class DailyListRequestVo : BaseSendActionVo
	{
		public int streamerId { get; set; }
	}
}
