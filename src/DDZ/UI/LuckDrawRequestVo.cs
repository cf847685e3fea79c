/*
 * Extends BaseSendActionVo with one integer period property and adds no behaviour.
 */
namespace DDZ.UI
{
	public class LuckDrawRequestVo : BaseSendActionVo
	{
		public int period { get; set; }
	}
}
