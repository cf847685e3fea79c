/*
 * Extends BaseSendActionVo with one bool miss property and adds no behaviour.
 */
namespace DDZ.UI
{
	public class MatchRadarMissInfo : BaseSendActionVo
	{
		public bool miss { get; set; }
	}
}
