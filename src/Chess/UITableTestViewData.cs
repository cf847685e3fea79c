/*
 * Empty panel data class used by UITableTestView.
 */
namespace Chess
{
	using QFramework;
	
	public class UITableTestViewData : UIPanelData
	{
		public UITableTestViewData()
		{
		}
	}
}
