// Stand-in for QFramework UIKit's UILevel: the layer of the UI root a panel opens on.
namespace QFramework
{
    public enum UILevel
    {
        Bg,
        Common,
    }
}
