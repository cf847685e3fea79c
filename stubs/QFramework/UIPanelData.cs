// Stand-in for QFramework UIKit's UIPanelData: base of a panel's open data.
namespace QFramework
{
    public class UIPanelData : IUIData
    {
    }
}
