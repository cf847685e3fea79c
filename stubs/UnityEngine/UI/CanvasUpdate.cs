// Stand-in for UnityEngine.UI.CanvasUpdate.
namespace UnityEngine.UI
{
    public enum CanvasUpdate { }
}
