/*
 * Empty panel data type that UISettingView expects in OnInit.
 */
namespace Hall
{
	using QFramework;
	
	public class UISettingViewData : UIPanelData
	{
	}
}
