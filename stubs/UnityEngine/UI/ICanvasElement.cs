// Stand-in for UnityEngine.UI.ICanvasElement.
namespace UnityEngine.UI
{
    /// <summary>
    /// Lacks Unity's LayoutComplete and GraphicUpdateComplete.
    /// </summary>
    public interface ICanvasElement
    {
        void Rebuild(CanvasUpdate executing);
        Transform transform { get; }
        bool IsDestroyed();
    }
}
