// Stand-in for QFramework UIKit's IUIData: the data a panel opens with.
namespace QFramework
{
    public interface IUIData
    {
    }
}
