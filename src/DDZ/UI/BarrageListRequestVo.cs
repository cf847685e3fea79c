/*
 * Extends BaseSendActionVo with one integer scene property and adds no behaviour.
 */
namespace DDZ.UI
{
	public class BarrageListRequestVo : BaseSendActionVo
	{
		public int scene { get; set; }
	}
}
